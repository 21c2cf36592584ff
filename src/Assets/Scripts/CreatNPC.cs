/*
 * Spawns clones at this object's position, and each frame picks one of two prefabs with equal
 * chance.
 */
using UnityEngine;

public class CreatNPC : MonoBehaviour
{

    public GameObject CloneType1;
    public GameObject CloneType2;
    public int count;

    float lastTime;
    float timeSpan=0.1F;//时间间隔，生成的间隔时间
    // Start is called before the first frame update
    void Start()
    {
        lastTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // Both spawn methods share lastTime, so the 0.1 s gap holds across both types. That allows
        // at most one spawn per 0.1 s in total, and count tallies every spawn.
        if (Random.value > 0.5)
        {
            CreatType1();
        }
        else
            CreatType2();
    }

    private void CreatType1()
    {
        if (Time.time - lastTime > timeSpan)
        {
            Instantiate(CloneType1, transform.position, Quaternion.Euler(0f, 0, 0));
            lastTime = Time.time;
            count++;
        }

    }

    private void CreatType2()
    {

        if (Time.time - lastTime > timeSpan)
        {
            Instantiate(CloneType2, transform.position, Quaternion.Euler(0f, 0, 0));
            lastTime = Time.time;
            count++;
        }
    }
}
