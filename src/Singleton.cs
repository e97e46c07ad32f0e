using UnityEngine;

/// <summary>
/// Finds an existing T in the scene, or creates a GameObject named after the type.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (Singleton<T>._instance == null)
            {
                Singleton<T>._instance = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
                if (Singleton<T>._instance == null)
                {
                    Singleton<T>._instance = new GameObject().AddComponent<T>();
                    Singleton<T>._instance.gameObject.name = Singleton<T>._instance.GetType().FullName;
                }
            }
            return Singleton<T>._instance;
        }
    }

    protected virtual void OnDestroy()
    {
        // Clearing on destroy makes the next access find or create a fresh instance.
        Singleton<T>._instance = null;
    }
}
