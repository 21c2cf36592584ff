using UnityEngine;

/// <summary>
/// 单例模式类
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    #region 变量
    private static T _instance;
    private static object _lock = new object();
    private static bool applicationIsQuitting = false;
    #endregion

    #region 属性
    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                return null;
            }
            lock (_lock)
            {
                if (null == _instance)
                {
                    _instance = (T)FindObjectOfType(typeof(T));
                    int num = FindObjectsOfType(typeof(T)).Length;
                    if (num > 1)
                    {
                        return _instance;
                    }
                    if (null == _instance)
                    {
                        GameObject gameObject = new GameObject();
                        _instance = gameObject.AddComponent<T>();
                        gameObject.name = "(singleton)" + typeof(T);
                        DontDestroyOnLoad(gameObject);
                    }
                }
                return _instance;
            }
        }
    }
    #endregion

    #region 方法
    public void OnDestroy()
    {
        applicationIsQuitting = true;
    }
    #endregion
}
