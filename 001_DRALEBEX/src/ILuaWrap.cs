/// <summary>
/// Implemented by types whose whole contract is a single parameterless Register call.
/// </summary>
public interface ILuaWrap
{
    void Register();
}
