/*
 * Blinks this object's sprite for three seconds after Start, then destroys the object.
 */
using UnityEngine;

public class PlayerTag : MonoBehaviour
{
    float lastTime;
    float Alphavalue = 1;
    void Start()
    {
        lastTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - lastTime > 3)
        {
            Destroy(gameObject);
        }
        else if (Time.time % 1 > 0.5)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
        else
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }
}
