using UnityEngine;

public class WinCamera : MonoBehaviour
{
    public Camera wincamera;
    private float size;
    private float Timer;

    // Start is called before the first frame update
    void Start()
    {
        size = 5;
        Timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Timer += Time.deltaTime;
        // After a 3 s hold, the view zooms in by 1 size unit per second from 5. It stops once the
        // size drops below 2.5.
        if(Timer > 3)
        {
            wincamera.orthographicSize = size;
            if(size >= 2.5)
            size -= Time.deltaTime;
        }
    }
}
