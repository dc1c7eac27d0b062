namespace DRALEBEX
{
    /// <summary>
    /// Used by KDisplayComponent.
    /// </summary>
    public enum NumberType
    {
        Crit = 0,
        Attack = 1,
        KingHpRecover = 2,
    }
}
