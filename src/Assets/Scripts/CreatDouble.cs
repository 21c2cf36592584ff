using UnityEngine;

public class CreatDouble : MonoBehaviour
{
    public GameObject clonePlayer;
    private bool flag = true;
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
        if (collision.tag == "Player"&&flag==true)
        {
            // The flag makes this trigger fire once per instance. A scene reload creates a fresh
            // instance.
            flag = false;
            // Two clones spawn at this trigger's position, not the player's.
            Instantiate(clonePlayer, transform.position, Quaternion.Euler(0f, 0, 0));
            Instantiate(clonePlayer, transform.position, Quaternion.Euler(0f, 0, 0));
        }

    }
}
