namespace DRALEBEX
{
    /// <summary>
    /// 检测原子的时机ID：1成功，2失败，3进行中
    /// </summary>
    public enum E_ActionStatus
    {
        /// <summary>
        /// Starts at 1, so a default of 0 is none of these.
        /// </summary>
        EXECUTE_SUCCESS = 1,
        EXECUTE_FAILL = 2,
        EXECUTE_ING = 3,
    }
}
