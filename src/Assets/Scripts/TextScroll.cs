/*
 * Scrolls this object upward at 50 units per second, whatever the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextScroll : MonoBehaviour
{
    public Text text;

    void Start()
    {

    }
    
    void Update()
    {
        Vector3 move = new Vector3(0, 50 * Time.deltaTime, 0);
        transform.Translate(move);
    }
}
