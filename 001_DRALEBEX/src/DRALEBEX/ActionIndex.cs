namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpSummonSetLevelHp, KOpSwapShadowPos, KOpSwitchFowVisionAtPosition ....
    /// </summary>
    public static class ActionIndex
    {
        /// <summary>
        /// The list is unsorted and spans 1xxx to 4xxx, like the other action ID lists. Check for a
        /// clash before adding a value.
        /// </summary>
        public const int UPDATE_ACTION = 1015;
        public const int ACTION_TALENT_EVENT = 4013;
        public const int YING_EXP = 3013;
        public const int SYNC_OWER_HP_MSG_ADD_TO_SUMMON = 1040;
        public const int ZHINCACHE_ENEMY = 3043;
        public const int TIMEOUT_REMOVE_SUMMON = 3008;
        public const int Instant_SummonSetLevelHp = 2061;
        public const int USE_REMAIN_PLURAL = 1009;
        public const int VERTIGO_BY_DISTANGE = 2035;
        public const int WAIT_SKILL_STOP = 1026;
        public const int TALENT_DISPATCH = 3044;
        public const int TRAVERSING = 1030;
        public const int SWAP_SHADOW_POS = 3004;
        public const int SWITCH_FOW_VISION_AT_POSITION = 2094;
    }
}
