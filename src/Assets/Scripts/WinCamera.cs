using UnityEngine;

public class WinCamera : MonoBehaviour
{
    public Camera wincamera;
    private float x;
    private float Timer;

    // Start is called before the first frame update
    void Start()
    {
        x = 5;
        Timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Timer += Time.deltaTime;
        if(Timer > 3)
        {
            wincamera.orthographicSize = x;
            if(x >= 2.5)
            x -= Time.deltaTime;
        }
    }
}
