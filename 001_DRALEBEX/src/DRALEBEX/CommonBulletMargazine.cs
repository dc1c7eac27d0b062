namespace DRALEBEX
{
    /// <summary>
    /// 子弹数与阈值比较的时机ID
    /// </summary>
    public enum CommonBulletMargazine
    {
        /// <summary>
        /// Starts at 1, so a default value of 0 matches none of these.
        /// </summary>
        LESS = 1,
        EQUAL = 2,
        GREATER = 3,
    }
}
