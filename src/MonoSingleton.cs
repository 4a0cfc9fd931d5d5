using UnityEngine;

/// <summary>
/// Singleton living on a GameObject. The first instance that wakes up is kept; a later copy
/// destroys its own object. ins creates the object on first access.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T m_instance = null;
    private Transform m_cachedTrans = null;

    public static T ins
    {
        get
        {
            if (m_instance == null) {
                new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return m_instance;
        }
    }

    public static bool HasInstance
    {
        get { return m_instance != null; }
    }

    /// <summary>
    /// Creates the singleton from a Resources prefab, adding the component when the prefab lacks it.
    /// </summary>
    public static T GetInstance(string prefabPath)
    {
        if (m_instance == null) {
            GameObject go = Instantiate(Resources.Load(prefabPath)) as GameObject;
            if (m_instance == null) {
                go.AddComponent<T>();
            }
        }
        return m_instance;
    }

    public Transform CachedTrans
    {
        get
        {
            if (m_cachedTrans == null) {
                m_cachedTrans = transform;
            }
            return m_cachedTrans;
        }
    }

    protected void Awake()
    {
        if (m_instance != null && m_instance != this) {
            Destroy(gameObject);
            return;
        }
        m_instance = this as T;
        OnAwake();
    }

    protected virtual void OnAwake()
    {
    }
}
