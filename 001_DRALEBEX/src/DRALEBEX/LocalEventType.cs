namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpTalentDispatch, KOpTalentEvent, KOpTimeoutRemoveSummon.
    /// </summary>
    public static class LocalEventType
    {
        /// <summary>
        /// These exact strings are the event keys, so senders and listeners must use identical
        /// spelling.
        /// </summary>
        public const string local_get_hurt = "local_get_hurt";
        public const string local_stop_action = "local_stop_action";
        public const string local_real_dead = "local_real_dead";
        public const string local_chaos_talent_01_dispath = "local_chaos_talent_01_dispath";
        public const string local_chaos_talent_02_dispath = "local_chaos_talent_02_dispath";
    }
}
