/*
 * Gives each MonoBehaviour type T one lazily found instance. Instance reuses the cached object,
 * else searches the scene, else creates a new GameObject named after the type. OnDestroy clears
 * the cache so the next access searches or creates again.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    _instance = new GameObject().AddComponent<T>();
                    _instance.gameObject.name = _instance.GetType().FullName;
                }
            }
            return _instance;
        }
    }

    protected virtual void OnDestroy()
    {
        _instance = null;
    }
}
