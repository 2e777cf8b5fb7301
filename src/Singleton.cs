//Pure C# singleton
public class Singleton<T> where T : new()
{
    public static T Get ()
    {
        return SingletonCreator.instance;
    }

    /// <summary>
    /// Nested holder that creates the single T through its parameterless constructor.
    /// </summary>
    class SingletonCreator
    {
        internal static readonly T instance = new T();
    }
}
