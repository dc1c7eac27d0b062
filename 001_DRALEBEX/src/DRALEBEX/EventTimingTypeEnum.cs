namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCircleRange, KOpComboValue, KOpCommonAcceptEvent.
    /// </summary>
    public enum EventTimingTypeEnum
    {
        ETT_START = 1,
        ETT_DETECTION_TO_UP_HERO = 2,
        ETT_DETECTION_TO_FRIEND = 3,
        ETT_DETECTION_TO_SELF = 4,
        ETT_DETECTION_TO_PARENT = 5,
        ETT_HIT_SHIELD = 6,
        ETT_HIT_NOT_SHIELD = 7,
        ETT_TARGET_SUMMONS = 8,
        ETT_DETECTION_TO_ENEMY = 9,
        ETT_TARGET_SUMMONS_ENEMY = 10,
        ETT_TARGET_ENEMY = 11,
        ETT_FINISH_DETECTION = 12,
        ETT_DETECTION_RESULT_TARGET = 13,
        ETT_DETECTION_RESULT_ONE_TARGET = 14,
        ETT_DETECTION_RESULT_TARGETS = 15,
        ETT_DETECTION_RESULT_NO_TARGET = 16,
        ETT_READY = 17,
        ETT_START_ACTION = 18,
        ETT_TRIGGER_EVENT = 19,
        ETT_REACH_CD = 20,
        ETT_FIGHT_TARGET = 21,
        ETT_READY_REACH = 22,
        ETT_READY_ON = 23,
    }
}
