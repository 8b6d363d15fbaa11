/// <summary>
/// 模块基类，由 ModuleManager 注册和注销；注销时调用 Release 释放模块
/// </summary>
public class BaseModule
{
    public virtual void Release()
    {
    }
}
