using UnityEngine;

public class Trampoline : MonoBehaviour
{
    Rigidbody2D rig;
    float bounceSpeed = 15;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Vertical speed is replaced, not added, so the bounce is always 15 whatever the fall
        // speed. Horizontal speed is kept. The object needs a Rigidbody2D.
        if (collision.tag == "Player"||collision.tag =="Clone")
        {
            rig = collision.GetComponent<Rigidbody2D>();
            rig.velocity = new Vector2(rig.velocity.x, bounceSpeed);
        }
    }

}
