namespace DRALEBEX
{
    /// <summary>
    /// Used by KBossDeadComponent, KOpBuff, KOpStickyChargeMove ....
    /// </summary>
    public static class E_ActionType
    {
        public const int A_STORAGE = 1052;
        public const int A_SUMMON_DEACTIVE = 2022;
        public const int A_STOP_AUDIO = 2098;
        public const int A_CHARGE_MOVE = 3002;
        /// <summary>
        /// The list is unsorted. Check for a clash before adding a value.
        /// </summary>
        public const int RandomTrigger = 2074;
        public const int Rectangle = 1054;
        public const int RESURGENCE = 19;
        public const int RandomChoose = 2003;
        public const int PlayAction = 1013;
        public const int A_SUMMON_REMOVE_LOGIC = 1029;
        public const int A_Strix_SKILL_CHANGE = 3049;
        public const int PlayActionInstant = 2010;
        public const int A_STOP_SKILL = 2015;
        public const int RangleCheckerExt = 1020;
        public const int RecoverOffArmor = 1027;
        public const int RandomDirection = 2025;
        /// <summary>
        /// Buff (5), Dead (6) and RESURGENCE (19) sit far below the four-digit IDs.
        /// </summary>
        public const int Buff = 5;
        public const int Dead = 6;
        public const int A_STOPACTION = 2011;
        public const int PullUpCamera = 1042;
        public const int PluralInstantAction = 2026;
        public const int RangleChecker = 1019;
        public const int ReduceCD = 2032;
        public const int A_STOP_ALL_SKILL = 2051;
    }
}
