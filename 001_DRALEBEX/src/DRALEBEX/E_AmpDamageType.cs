namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBuff.
    /// </summary>
    public enum E_AmpDamageType
    {
        Teammate = 0,
    }
}
