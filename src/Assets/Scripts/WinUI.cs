using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinUI : MonoBehaviour
{
    public Image image;
    public float OpenTime;
    public float CloseTime;
    private float Timer;

    // Start is called before the first frame update
    void Start()
    {
        Timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Timer += Time.deltaTime;
        // Timer counts scaled seconds. CloseTime must exceed OpenTime, or the image is shown and
        // hidden in the same frame.
        if (Timer > OpenTime)
        {
            image.gameObject.SetActive(true);
        }
        if (Timer > CloseTime)
        {
            image.gameObject.SetActive(false);
            SceneManager.LoadScene("Menu");
            // Returning to Menu starts a new run, so the static death counter is cleared.
            UIManager.deathTime = 0;
        }
    }
}
