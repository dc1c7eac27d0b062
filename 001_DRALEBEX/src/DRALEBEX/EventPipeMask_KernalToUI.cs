namespace DRALEBEX
{
    /// <summary>
    /// 内核与界面之间的管道消息类型（KernalCache.EventPipeToView 与 VMCache.EventPipeToKernal）：
    /// from the view, the match link lost (ReconnectMatchServer sends 1) and back (the reconnect's
    /// SHOW_WAITINGPANEL), and the battle's end; from the kernel, its catch-up done (the reconnect's
    /// CLOSE_WAITINGPANEL).
    /// </summary>
    public enum EventPipeMask_KernalToUI
    {
        SERVER_DISCONNECT = 1,
        SERVER_CONNECTED = 3,
        STOP_FAST_CAL = 4,
        ON_FAST_LOGIC_COMPLETE = 5,
    }
}
