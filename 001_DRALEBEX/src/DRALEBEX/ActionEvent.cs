namespace DRALEBEX
{
    /// <summary>
    /// 原子的时机和参数ID，名字末尾的数字即ID
    /// </summary>
    public static class ActionEvent
    {
        /// <summary>
        /// IDs restart at 1 for each action, so equal numbers in different groups are expected.
        /// Compare an ID only within its own group.
        /// </summary>
        public const int EVENT_ACT_UPDATEACTION_OUTPOUT_ID_1 = 1;
        public const int EVENT_ACT_UPDATEACTION_OUTPOUT_ID_2 = 2;
        public const int EVENT_ACT_TALENT_EVENT_LOGIC_ID_1 = 1;
        public const int EVENT_ACT_ZHINCOSTPOINT_ID_1 = 1;
        public const int EVENT_ACT_ZHINCOSTPOINT_ID_2 = 2;
        public const int EVENT_OP_TIMEOUT_REMOVE_SUMMON_ID_1 = 1;
        public const int EVENT_OP_TIMEOUT_REMOVE_SUMMON_ID_2 = 2;
        public const int EVENT_ACT_USE_REMAIN_PLURAL_ACTION_ID_1 = 1;
        /// <summary>
        /// ID_3 is listed before ID_2. Only the value counts, not the order.
        /// </summary>
        public const int EVENT_ACT_USE_REMAIN_PLURAL_ACTION_ID_3 = 3;
        public const int EVENT_ACT_USE_REMAIN_PLURAL_ACTION_ID_2 = 2;
        public const int EVENT_ACT_WAIT_SKILL_STOP_ID_1 = 1;
        public const int EVENT_SCENE_SUMMON_SWAP_POS_ID_1 = 1;
        public const int EVENT_SCENE_SUMMON_SWAP_POS_ID_2 = 2;
        public const int EVENT_SCENE_SUMMON_SWAP_POS_ID_3 = 3;
    }
}
