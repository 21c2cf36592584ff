/*
 * Reads A, D and Space each frame to walk, turn and jump the player. It restarts the scene with
 * sounds when the player falls below y -6. walkSpeed and jumpSpeed are static, so the clone
 * movement scripts read the values set here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    private Rigidbody2D rig;
    public static float walkSpeed;
    public static float jumpSpeed;
    private bool CanJump;
    private string sceneName;
    private AudioManager AudioCtrl;

    // Start is called before the first frame update
    void Start()
    {
        rig = GetComponent<Rigidbody2D>();
        walkSpeed = 3;
        jumpSpeed =9;
        CanJump = true;
        sceneName = SceneManager.GetActiveScene().name;
        // Needs a GameObject named AudioManager to be present when Start runs.
        AudioCtrl = GameObject.Find("AudioManager").GetComponent<AudioManager>();
    }

    // Update is called once per frame
    void Update()
    {
        SpeedMove();
        Jump();
        Death();

    }

    private void SpeedMove()
    {
        if (Input.GetKey(KeyCode.A))
        {
            transform.eulerAngles = new Vector3(0,180,0);
            rig.velocity = new Vector2(-walkSpeed, rig.velocity.y);
        }
        // Releasing either key zeroes horizontal speed even if the other key is still held; the
        // held key sets the speed again on the next frame. With both keys held, D is applied last
        // and wins.
        if (Input.GetKeyUp(KeyCode.A))
        {
            rig.velocity = new Vector2(0, rig.velocity.y);
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
            rig.velocity = new Vector2(walkSpeed, rig.velocity.y);
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            rig.velocity = new Vector2(0, rig.velocity.y);
        }
    }
    private void Jump()
    {
        //判断是否为键盘空格，且可以跳跃
        if (Input.GetKeyDown(KeyCode.Space) && CanJump == true)
        {
            AudioCtrl.PlayJumpSound();
            rig.velocity = new Vector2(rig.velocity.x, jumpSpeed);
            // The player gets only one jump until a Ground or Boat trigger allows jumping again.
            CanJump = false;
        }
    }
    private void Death()
    {
        if (transform.position.y < -6.0f)
        {
            AudioCtrl.PlayDeathSound();
            AudioCtrl.PlayLaughSound();
            // Reloads the scene name cached at Start, and the static counter shown by UIManager
            // goes up by one.
            SceneManager.LoadScene(sceneName);
            UIManager.deathTime += 1;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)//碰撞检测
    {
        if (collision.tag == "Ground" || collision.tag == "Boat")//地面检测
        {
            CanJump = true;
        }
            
    }

}
