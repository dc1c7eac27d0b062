namespace DRALEBEX
{
    /// <summary>
    /// The names of the connection events that the network managers raise on E_NetMsg.sPipe.
    /// </summary>
    public static class NetMsgType
    {
        public const string CONNECTED_ZONE = "CONNECTED_ZONE";
        public const string CONNECT_FAILED_ZONE = "CONNECT_FAILED_ZONE";
        public const string DISCONNECTED_ZONE = "DISCONNECTED_ZONE";
        public const string CONNECTED_MATCH = "CONNECTED_MATCH";
        public const string DISCONNECTED_MATCH = "DISCONNECTED_MATCH";
        public const string RECONNECT_BATTLE_SERVER = E_NetMsg.RECONNECT_BATTLE_SERVER;
    }
}
