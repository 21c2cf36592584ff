using UnityEngine;

public class DontDestoryThis : MonoBehaviour
{
    /// <summary>
    /// This runs in Awake, so the object is kept across scene loads before any Start.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
