/// <summary>
/// Contract for objects that can reload their data on demand.
/// </summary>
public interface IReloadable
{
    void LoadData();
}
