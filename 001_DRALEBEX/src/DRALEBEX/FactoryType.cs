namespace DRALEBEX
{
    /// <summary>
    /// Used by KCardUtil.
    /// </summary>
    public enum FactoryType
    {
        OpBuff = 0,
    }
}
