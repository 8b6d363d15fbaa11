/*
 * Gives each type T one lazily created shared instance, built with new T(), plus an overridable
 * LoadData hook that does nothing by default.
 */
using UnityEngine;

public class BaseXml<T> : IReloadable where T : new()
{

    protected string path;

    private static T instance;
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

    public virtual void LoadData() { }

}
