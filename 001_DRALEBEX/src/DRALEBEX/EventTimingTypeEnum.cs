namespace DRALEBEX
{
    /// <summary>
    /// 时机ID，按CircleRangeInfo、ComboValueActionInfo、CommonAcceptEventActionInfo的说明
    /// </summary>
    public enum EventTimingTypeEnum
    {
        ETT_DETECTION_TO_FRIEND = 1,
        ETT_DETECTION_TO_ENEMY = 2,
        ETT_FINISH_DETECTION = 3,
        ETT_DETECTION_TO_SELF = 4,
        ETT_HIT_SHIELD = 5,
        ETT_HIT_NOT_SHIELD = 6,
        ETT_TARGET_SUMMONS_ENEMY = 7,
        ETT_TARGET_ENEMY = 8,
        ETT_START = 9,
        ETT_DETECTION_RESULT_TARGET = 10,
        ETT_DETECTION_TO_PARENT = 11,
        ETT_DETECTION_RESULT_NO_TARGET = 12,
        ETT_DETECTION_TO_UP_HERO = 13,
        ETT_DETECTION_RESULT_ONE_TARGET = 14,
        ETT_DETECTION_RESULT_TARGETS = 15,
        ETT_TARGET_SUMMONS = 16,
        /// <summary>
        /// From here the numbering restarts for other atoms, so these values repeat those above and
        /// compare equal to them.
        /// </summary>
        ETT_READY_ON = 2,
        ETT_READY_REACH = 3,
        ETT_START_ACTION = 1,
        ETT_READY = 2,
        ETT_REACH_CD = 3,
        ETT_FIGHT_TARGET = 4,
        ETT_TRIGGER_EVENT = 5,
    }
}
