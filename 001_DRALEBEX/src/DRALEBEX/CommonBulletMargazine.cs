namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCommonBulletCount.
    /// </summary>
    public enum CommonBulletMargazine
    {
        LESS = 1,
        EQUAL = 2,
        GREATER = 3,
    }
}
