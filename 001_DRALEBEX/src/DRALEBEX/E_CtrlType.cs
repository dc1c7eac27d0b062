namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCtrlActionParam.
    /// </summary>
    public enum E_CtrlType
    {
        Vec3 = 0,
    }
}
