/*
 * Base class for one-per-scene components. Instance returns the registered object or searches the
 * scene for one, and Awake destroys duplicates.
 */
using UnityEngine;

public class wSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance;

    //access method for all while
    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<T>();
            }
            return m_instance;
        }
    }

    //to preserve instance
    public virtual void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this as T;
        }
        else if (this != m_instance)
        {
            // Destroys the whole GameObject, not just this component.
            Destroy(gameObject);
        }
    }
}
