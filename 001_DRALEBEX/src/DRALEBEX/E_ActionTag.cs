namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpContinueExecute, KOpConvertParent, KOpCreateSkill ....
    /// </summary>
    public static class E_ActionTag
    {
        public const int KOp_DescInfoPosition = 2005;
        public const int KOp_DeathCountBombMove = 3024;
        public const int KOp_ConvertParent = 2100;
        public const int KOp_DeathCountDemage = 3025;
        public const int KOp_DamagePercentValue = 2095;
        /// <summary>
        /// KOp_Dead is 6, matching ActionType.Dead and E_ActionType.Dead.
        /// </summary>
        public const int KOp_Dead = 6;
        public const int KOp_CreateSkill = 2079;
        public const int KOp_ContinueExecute = 1044;
        public const int KOp_CreateSummon = 2020;
        public const int KOp_CtrlActionMap = 2043;
        public const int KOp_CtrlActionParam = 2044;
    }
}
