/*
 * Walks a clone in a random direction picked again every 1.5 s, turns it at TurnTrigger zones and
 * jumps it at JumpTrigger zones. It also makes the clone jump on some presses of the player's
 * Space key.
 */
using UnityEngine;

public class Type2Move : MonoBehaviour
{
    Rigidbody2D rig;
    float timeSpan = 1.5F;
    float lastTime;
    int direction;
    float walkSpeed = PlayerMovement.walkSpeed;
    float jumpSpeed = PlayerMovement.jumpSpeed;
    /// <summary>
    /// canJump starts false, so the Space jump works only after the clone first touches Ground.
    /// </summary>
    bool canJump;
    bool touchEdge;
    // Start is called before the first frame update
    void Start()
    {
        rig = GetComponent<Rigidbody2D>();
        lastTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (touchEdge == true)
        {
            Turn();
        }
        else
        {
            Move();
        }
        Jump();
        Death();
    }
    private void Move()
    {
        if (Time.time - lastTime > timeSpan)
        {
            // Here a roll above 0.5 means left, which is the reverse of Type1Move's mapping.
            if (Random.value > 0.5)
            {
                direction = 180;
                walkSpeed = -PlayerMovement.walkSpeed;
            }
            else
            {
                direction = 0;
                walkSpeed = PlayerMovement.walkSpeed;
            }
            lastTime = Time.time;
        }
        transform.eulerAngles = new Vector3(0, direction, 0);
        rig.velocity = new Vector2(walkSpeed, rig.velocity.y);
    }
    private void Jump()
    {
        //随机跳跃
        if (Input.GetKeyDown(KeyCode.Space) && Random.value > 0.5 && canJump == true)
        {
            rig.velocity = new Vector2(rig.velocity.x, jumpSpeed);
            canJump = false;
        }

    }
    void Turn()
    {
        direction = (direction + 180) % 360;
        walkSpeed = -walkSpeed;
        touchEdge = false;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Ground")//地面检测
        {
            canJump = true;
        }
        if (collision.tag == "TurnTrigger")
        {
            touchEdge = true;
        }
        if (collision.tag == "JumpTrigger")
        {
            // Trigger jumps ignore canJump and leave it unchanged.
            rig.velocity = new Vector2(rig.velocity.x, jumpSpeed);
        }
    }
    private void Death()
    {
        if (transform.position.y < -6.0f)//消除掉落的角色
            {
            Debug.Log("death");
            Destroy(gameObject);
            }
    }
}
