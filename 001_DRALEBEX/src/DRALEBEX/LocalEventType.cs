namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpTalentDispatch, KOpTalentEvent, KOpTimeoutRemoveSummon.
    /// </summary>
    public static class LocalEventType
    {
        public const int local_get_hurt = 0;
        public const int local_stop_action = 1;
        public const int local_real_dead = 2;
        public const int local_chaos_talent_01_dispath = 3;
        public const int local_chaos_talent_02_dispath = 4;
    }
}
