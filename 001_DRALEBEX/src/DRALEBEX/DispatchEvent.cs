namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCommonDispatchEvent.
    /// </summary>
    public enum DispatchEvent
    {
        DE_KINESSA_OPEN_SNIPE = 0,
        DE_KINESSA_SHOOT_SNIPE = 1,
        DE_KINESSA_CLOSE_SNIPE = 2,
        DE_WILLO_PUGONG_END = 3,
        DE_SKILL_CHANGE = 4,
        DE_STOP_ACTION_BY_ID = 5,
        DE_YING_END = 6,
        DE_PARENT_PARAM = 7,
        DE_TRIGGER_SUB_ACTION = 8,
    }
}
