using UnityEngine;

/// <summary>
/// A script the game keeps one of: the last one awake, or one made on first use.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>, new()
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return m_Instance;
        }
    }

    protected virtual void Awake()
    {
        m_Instance = (T)this;
    }
}
