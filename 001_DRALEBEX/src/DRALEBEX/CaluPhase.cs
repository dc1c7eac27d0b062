namespace DRALEBEX
{
    /// <summary>
    /// 计算原子的时机和参数ID，与CommonCaluculateHitActionInfo的说明一致
    /// </summary>
    public enum CaluPhase
    {
        PHASE_START = 1,
        PHASE_FINISH = 2,
        /// <summary>
        /// Numbering starts at 1, so a default CaluPhase of 0 names no phase.
        /// </summary>
        PHASE_FINISH_LFIXED = 3,
    }
}
