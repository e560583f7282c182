/*
 * Lazily supplies one shared instance of T. Once quitting is flagged it returns null; otherwise,
 * under a lock, it reuses an existing T in the scene or adds T to a GameObject named after the
 * type, creating that object when absent.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//전용 싱글톤 제작용
public class CSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance = null;

    private static bool _appIsQuitting = false;
    private static object _lock = new object();

    public static T Instance
    {
        get
        {
            if (_appIsQuitting == true)
            {
                return null;
            }

            lock (_lock)
            {
                if (CSingleton<T>.instance == null)
                {
                    // The search runs only while the cached reference is null.
                    CSingleton<T>.instance = (T) FindObjectOfType(typeof(T));
                    if (CSingleton<T>.instance == null)
                    {
                        ObscuredString singletonObject = typeof(T).ToString();
                        GameObject instancepGameObject = GameObject.Find(singletonObject);

                        if (instancepGameObject == null)
                        {
                            instancepGameObject = new GameObject();
                            instancepGameObject.name = singletonObject;
                        }

                        CSingleton<T>.instance = instancepGameObject.AddComponent<T>();
                        // Only a newly added instance is kept across scene loads.
                        DontDestroyOnLoad(CSingleton<T>.instance);
                    }
                }

                return CSingleton<T>.instance;
            }
        }
    }

    /// <summary>
    /// Runs only on a component of this class, so the static flag is set just for its own T.
    /// </summary>
    public virtual void OnApplicationQuit()
    {
        _appIsQuitting = true;
        instance       = null;
    }
}
