/*
 * Carries the player to the right once they board. A player touching the trigger is made a child
 * of the boat, so the boat's Translate moves them too. Touching a riverbank halts the boat for
 * good.
 */
using UnityEngine;

public class BoatMove : MonoBehaviour
{
    private bool isOnBoat;
    private bool stopBoat;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (isOnBoat && stopBoat == false)
        {
            Move();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            isOnBoat = true;
            collision.transform.parent = gameObject.transform;
        }
        if (collision.tag == "Riverbank")
        {
            stopBoat = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // This detaches every child, not only the player. isOnBoat stays true, so the boat
            // keeps moving until it reaches a riverbank.
            transform.DetachChildren();
        }
    }
    private void Move()
    {
        Vector2 currentSpeed = Vector2.right * 3f * Time.deltaTime;
        transform.Translate(currentSpeed);
    }
}
