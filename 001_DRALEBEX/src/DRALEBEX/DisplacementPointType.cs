namespace DRALEBEX
{
    /// <summary>
    /// 位移原子的时机和参数ID，与CommonDisplacementActionInfo的说明一致
    /// </summary>
    public enum DisplacementPointType
    {
        PHASE_START = 1,
        PHASE_END = 2,
        /// <summary>
        /// PHASE_END_OTHER and PHASE_TARGET are both 3, so ToString may give either name.
        /// </summary>
        PHASE_END_OTHER = 3,
        PHASE_TARGET = 3,
    }
}
