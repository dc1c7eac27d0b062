namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpSwapShadowPos, KOpTalentEvent, KOpTimeoutRemoveSummon ....
    /// </summary>
    public static class ActionEvent
    {
        public const int EVENT_ACT_UPDATEACTION_OUTPOUT_ID_1 = 1;
        public const int EVENT_ACT_UPDATEACTION_OUTPOUT_ID_2 = 2;
        public const int EVENT_ACT_TALENT_EVENT_LOGIC_ID_1 = 3;
        public const int EVENT_ACT_ZHINCOSTPOINT_ID_1 = 4;
        public const int EVENT_ACT_ZHINCOSTPOINT_ID_2 = 5;
        public const int EVENT_OP_TIMEOUT_REMOVE_SUMMON_ID_1 = 6;
        public const int EVENT_OP_TIMEOUT_REMOVE_SUMMON_ID_2 = 7;
        public const int EVENT_ACT_USE_REMAIN_PLURAL_ACTION_ID_1 = 8;
        public const int EVENT_ACT_USE_REMAIN_PLURAL_ACTION_ID_3 = 9;
        public const int EVENT_ACT_USE_REMAIN_PLURAL_ACTION_ID_2 = 10;
        public const int EVENT_ACT_WAIT_SKILL_STOP_ID_1 = 11;
        public const int EVENT_SCENE_SUMMON_SWAP_POS_ID_1 = 12;
        public const int EVENT_SCENE_SUMMON_SWAP_POS_ID_2 = 13;
        public const int EVENT_SCENE_SUMMON_SWAP_POS_ID_3 = 14;
    }
}
