namespace DRALEBEX
{
    /// <summary>
    /// 战斗通知的事件名（Notifier的键），与KOpCommonAcceptEvent注册的名字一致
    /// </summary>
    public static class BattleNotifyEventArguments
    {
        /// <summary>
        /// Each string equals its own name and is matched exactly. Renaming one breaks the match
        /// with the registered name.
        /// </summary>
        public const string STOP_ACTION_NODE = "STOP_ACTION_NODE";
        public const string DISPATCH_PARENT_PARAM = "DISPATCH_PARENT_PARAM";
        public const string KINESSA_OPEN_SNIPE = "KINESSA_OPEN_SNIPE";
        public const string KINESSA_SHOOT_SNIPE = "KINESSA_SHOOT_SNIPE";
        public const string KINESSA_CLOSE_SNIPE = "KINESSA_CLOSE_SNIPE";
        public const string WILLO_PUGONG_OVER = "WILLO_PUGONG_OVER";
        public const string CHANGE_SKILL = "CHANGE_SKILL";
        public const string YING_TIME_OUT = "YING_TIME_OUT";
        public const string TRIGGER_SUB_ACTION = "TRIGGER_SUB_ACTION";
    }
}
