/*
 * Kills whatever touches it. The player triggers the death sounds, a reload of the scene cached at
 * Start and a rise in UIManager's death counter. A Clone-tagged object is simply destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrapCtrl : MonoBehaviour
{
    private string sceneName;
    private AudioManager AudioCtrl;
    // Start is called before the first frame update
    void Start()
    {
        // Requires a GameObject named AudioManager to be present.
        AudioCtrl = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        sceneName = SceneManager.GetActiveScene().name;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            AudioCtrl.PlayDeathSound();
            AudioCtrl.PlayLaughSound();
            SceneManager.LoadScene(sceneName);
            UIManager.deathTime += 1;
        }
        if (collision.tag == "Clone")
        {
            Destroy(collision.gameObject);
        }
    }
}
