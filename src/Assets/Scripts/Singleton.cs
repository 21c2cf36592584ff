/*
 * Gives each component type T one shared instance, found the first time it is asked for. Instance
 * looks for an existing T in the loaded scenes. If there is none, it creates a new GameObject
 * holding T that survives scene loads.
 */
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
                    // When more than one T is present, the first one found is kept and returned
                    // without any further checks.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }
                    if (null == _instance)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton)" + typeof(T);
                        DontDestroyOnLoad(singleton);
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
        // The flag is static per T, so once any T instance is destroyed, including when its scene
        // unloads, Instance returns null for that type from then on.
        applicationIsQuitting = true;
    }
    #endregion
}
