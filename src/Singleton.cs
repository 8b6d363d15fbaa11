using UnityEngine;

/// <summary>
/// Lazily creates one plain, non-component instance per subclass T with new T(), and runs Init from
/// inside construction.
/// </summary>
public abstract class Singleton<T> where T : class, new()
{
    protected static T instance;

    public static T mInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }

    public virtual void Init()
    {
    }

    protected Singleton()
    {
        if (instance != null)
        {
            DebugUtil.Debug("This " + typeof(T).ToString() + " Singleton Instance is not null !!!", true);
        }

        // Init is a virtual call made from the base constructor, so a subclass override runs
        // before the subclass constructor body and before mInstance has stored the new object.
        Init();
    }
}
