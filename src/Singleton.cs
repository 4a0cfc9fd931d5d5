/// <summary>
/// Plain C# singleton: the instance is created on first access to ins.
/// </summary>
public class Singleton<T> where T : new()
{
    private static T m_instance;
    private static bool m_hasInstance = false;

    public static T ins
    {
        get
        {
            if (!m_hasInstance) {
                m_hasInstance = true;
                m_instance = new T();
            }
            return m_instance;
        }
    }

    public static bool HasInstance
    {
        get { return m_hasInstance; }
    }
}
