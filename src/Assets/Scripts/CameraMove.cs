/*
 * Follows the player horizontally only while the player is strictly between lEdge and rEdge,
 * easing toward them at height 0 and depth -10.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{

    public GameObject Player;
    public GameObject backGround;
    public float lEdge;
    public float rEdge;
    float smoothTime = 0.2f;
    Vector3 currentVelocity = Vector3.zero;
    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (lEdge < Player.transform.position.x)
        {
            if (Player.transform.position.x < rEdge)
            {
                transform.position = Vector3.SmoothDamp(transform.position, new Vector3(Player.transform.position.x, 0, -10), ref currentVelocity, smoothTime);

            }
        }
        // The background is pinned 7 units left of the camera at height 6 on every step, even when
        // the camera does not move.
        backGround.transform.position = new Vector3(transform.position.x - 7, 6, 0);

    }
}
