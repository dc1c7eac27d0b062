namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBuff.
    /// </summary>
    public enum E_BuffReplace
    {
        DeleteById = 0,
        DeleteByType = 1,
    }
}
