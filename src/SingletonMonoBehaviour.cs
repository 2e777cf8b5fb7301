using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour 
{
    private static T m_Instance;

    public static T Instance 
    {
        get 
        {
            // Falls back to a scene search when accessed before Awake or after Destroy; yields
            // null if no such object exists.
            if (m_Instance == null) 
            {
                m_Instance = FindObjectOfType<T>();
            }

            return m_Instance;
        }
    }

    //This method is similar to the Start() method and will be called when the script instance is being loaded. You can say that Awake() implements the concept of constructors in objected-oriented programming, while the Start method doesn't. 
    protected virtual void Awake()
    {
        // The latest Awake wins, so a second copy replaces the stored reference.
        m_Instance = this as T;
    }

    public static T Get()
    {
        return Instance;
    }

    public static void Destroy()
    {
        if (m_Instance != null)
        {
            Destroy(m_Instance.gameObject);
            m_Instance = null;
        }
    }
}
