namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpSummonSetLevelHp, KOpSyncOwerHpMsgToSummon, KOpTimeoutRemoveSummon.
    /// </summary>
    public static class SummonType
    {
        public const int SUMMON = 0;
    }
}
