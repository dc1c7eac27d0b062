namespace DRALEBEX
{
    /// <summary>
    /// 派发的事件类型，与CommonDispatchEventActionInfo的说明一致（6..14）
    /// </summary>
    public enum DispatchEvent
    {
        /// <summary>
        /// Values start at 6. Types 1..5 are not in this enum.
        /// </summary>
        DE_KINESSA_OPEN_SNIPE = 6,
        DE_KINESSA_SHOOT_SNIPE = 7,
        DE_KINESSA_CLOSE_SNIPE = 8,
        DE_WILLO_PUGONG_END = 9,
        DE_SKILL_CHANGE = 10,
        DE_STOP_ACTION_BY_ID = 11,
        DE_YING_END = 12,
        DE_PARENT_PARAM = 13,
        DE_TRIGGER_SUB_ACTION = 14,
    }
}
