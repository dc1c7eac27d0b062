namespace DRALEBEX
{
    /// <summary>
    /// Event-name constants for the game's flow (unpack, version check, tables, login, battle),
    /// raised and listened to through the one static sNotifier.
    /// </summary>
    public static class E_GameEvent
    {
        public const string UNPACK_FINISHED = "UNPACK_FINISHED";
        /// <summary>
        /// The misspelt text is the event key itself; any code that uses the literal must spell it
        /// the same way.
        /// </summary>
        public const string VERSION_UPDATE_FINSHED = "VERSION_UPDATE_FINSHED";
        public const string TABLE_CONFIG_READY = "TABLE_CONFIG_READY";
        public const string ALL_READY = "ALL_READY";
        public const string APPLICATION_GET_FOCUS = "APPLICATION_GET_FOCUS";
        public const string APPLICATION_LOST_FOCUS = "APPLICATION_LOST_FOCUS";
        public const string SERVER_NOTIFY_BEGIN = "SERVER_NOTIFY_BEGIN";
        public const string SERVER_GAME_MODE_START_FLOW = "SERVER_GAME_MODE_START_FLOW";
        public const string SERVER_GAME_MODE_FINISH_FLOW = "SERVER_GAME_MODE_FINISH_FLOW";
        public const string ENTER_BATTLE_PVE = "ENTER_BATTLE_PVE";
        public const string BATTLE_REALLY_BEGIN = "BATTLE_REALLY_BEGIN";
        public const string BATTLE_GUIDE_END = "BATTLE_GUIDE_END";
        public const string ON_BATTLEOVERLOAD_END = "ON_BATTLEOVERLOAD_END";
        /// <summary>
        /// This key is spelt DELET; the constant name and its value must stay identical.
        /// </summary>
        public const string DELET_ALL_TIMER_HANDLER = "DELET_ALL_TIMER_HANDLER";

        /// <summary>
        /// This is the one notifier for every event above. It is created once, when the class is
        /// first used, and is never replaced.
        /// </summary>
        public static readonly Notifier sNotifier = new Notifier();
    }
}
