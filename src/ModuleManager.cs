/*
 * Holds one module per string key, normally the type name that Type.ToString gives, so that Get<T>
 * finds what Register(module) stored. Modules registered under a custom key can only be reached
 * through the string overload of Get. Unregistering calls the module's Release before dropping it,
 * and UnRegisterAll releases every module.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModuleManager:Singleton<ModuleManager>
{
    Dictionary<string, BaseModule> dicModules;

    public override void Init()
    {
        dicModules = new Dictionary<string, BaseModule>();
    }

    #region get module
    public BaseModule Get(string key)
    {
        if (dicModules.ContainsKey(key))
        {
            return dicModules[key];
        }
        else
        {
            return null;
        }
    }

    public T Get<T>() where T : BaseModule
    {
        System.Type type = typeof(T);
        // The key is T's full type name, so a module registered as a derived type is not found by
        // asking for its base type.
        if (dicModules.ContainsKey(type.ToString()))
        {
            return dicModules[type.ToString()] as T;
        }
        else
        {
            return null;
        }
    }
    #endregion

    #region register some modules
    public void Register(BaseModule module)
    {
        System.Type type = module.GetType();
        Register(type.ToString(), module);
    }

    public void Register(string key, BaseModule module)
    {
        // A duplicate key keeps the first module, and the second module is neither stored nor
        // released.
        if (!dicModules.ContainsKey(key))
        {
            dicModules.Add(key, module);
        }
    }
    #endregion

    #region unRegister some modules
    public void UnRegister(BaseModule module)
    {
        System.Type type = module.GetType();
        UnRegister(type.ToString());
    }

    public void UnRegister(string key)
    {
        if (dicModules.ContainsKey(key))
        {
            BaseModule module = dicModules[key];
            module.Release();
            dicModules.Remove(key);
        }
    }

    public void UnRegisterAll()
    {
        // The keys are copied first because UnRegister removes entries, and changing the
        // dictionary while enumerating its live Keys would throw.
        List<string> keyStrList = new List<string>(dicModules.Keys);
        for (int i = 0; i < keyStrList.Count; i++)
        {
            UnRegister(keyStrList[i]);
        }

        dicModules.Clear();
    }
    #endregion
}
