namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBuff.
    /// </summary>
    public enum E_BuffNumberType
    {
        Normal = 0,
    }
}
