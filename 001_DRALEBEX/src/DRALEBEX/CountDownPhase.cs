namespace DRALEBEX
{
    /// <summary>
    /// 倒计时的时机ID，与CommonCountDownActionInfo的说明一致
    /// </summary>
    public enum CountDownPhase
    {
        /// <summary>
        /// Starts at 1, so a default of 0 names no phase.
        /// </summary>
        PHASE_START = 1,
        PHASE_TIMEOUT = 2,
        PHASE_END = 3,
        PHASE_STOP = 4,
        PHASE_UPDATE = 5,
    }
}
