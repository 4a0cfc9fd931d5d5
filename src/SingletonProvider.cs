/// <summary>
/// Creates one shared T per type argument through the nested class's static constructor, on the
/// first read of Instance.
/// </summary>
public class SingletonProvider<T> where T : new()
{
    public SingletonProvider()
    {
    }

    public static T Instance
    {
        get { return SingletonCreator.instance; }
    }

    private class SingletonCreator
    {
        internal static readonly T instance;

        static SingletonCreator()
        {
            instance = new T();
        }
    }
}
