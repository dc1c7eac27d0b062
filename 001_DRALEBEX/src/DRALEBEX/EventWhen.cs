namespace DRALEBEX
{
    /// <summary>
    /// 时机ID，与各原子ActionInfo的说明一致
    /// </summary>
    public enum EventWhen
    {
        /// <summary>
        /// Names share values because each set belongs to a different atom's numbering.
        /// </summary>
        BEFORE_RESET = 1,
        BUFF_FINISH = 1,
        AFTER_SETBUFF = 2,
        READY_MOVE = 1,
        ON_MOVE_ONE_END = 2,
        ON_MOVE_END = 3,
        TIMING_0 = 1,
        ON_SIGN_BUFF_COMPLETE = 2,
        ON_SIGN_BUFF_ADD = 3,
        ON_SIGN_BUFF_REMOVE = 4,
        UPDATE_MP = 5,
    }
}
