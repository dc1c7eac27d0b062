namespace DRALEBEX
{
    /// <summary>
    /// Event-name constants for the connections (zone, match, replay) and the net-waiting panel,
    /// raised and listened to through the one static sPipe.
    /// </summary>
    public static class E_NetMsg
    {
        public const string PANEL_NET_WAITING_OPEN = "PANEL_NET_WAITING_OPEN";
        public const string PANEL_NET_WAITING_CLOSE = "PANEL_NET_WAITING_CLOSE";
        public const string RECONNECT_BATTLE_SERVER = "RECONNECT_BATTLE_SERVER";

        public static readonly AsyncMsgPipe sPipe = new AsyncMsgPipe();
    }
}
