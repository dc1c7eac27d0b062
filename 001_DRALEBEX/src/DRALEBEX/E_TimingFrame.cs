namespace DRALEBEX
{
    /// <summary>
    /// 检测原子的时机ID 1..4，与各原子ActionInfo的说明一致
    /// </summary>
    public enum E_TimingFrame
    {
        FINISH_KERNAL_EVENT = 1,
        ACTION_KERNAL_EVENT = 2,
        /// <summary>
        /// NODE3 and NODE4 complete the 1..4 range named in the summary.
        /// </summary>
        NODE3 = 3,
        NODE4 = 4,
    }
}
