/*
 * Lazily adds the T component to one shared object named DDOLGameObject, which is found by name or
 * created and marked to survive scene loads, so every subclass lives on that same object. The
 * cached reference is cleared on application quit, so a read after that attaches a fresh
 * component.
 */
using UnityEngine;

public abstract class DDOLSingleton<T> : MonoBehaviour where T: DDOLSingleton<T>
{
    protected static T instance;

    public static T mInstance
    {
        get
        {
            if (null == instance)
            {
                GameObject obj = GameObject.Find("DDOLGameObject");
                if (null == obj)
                {
                    obj = new GameObject("DDOLGameObject");
                    DontDestroyOnLoad(obj);
                }
                instance = obj.AddComponent<T>();
            }

            return instance;
        }
    }

    protected DDOLSingleton()
    {
    }

    void OnApplicationQuit()
    {
        instance = null;
    }
}
