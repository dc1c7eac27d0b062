namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBuff.
    /// </summary>
    public enum E_BuffApplyType
    {
        InstantKill = 0,
    }
}
