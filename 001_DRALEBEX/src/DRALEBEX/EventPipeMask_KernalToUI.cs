namespace DRALEBEX
{
    /// <summary>
    /// 内核发给界面的管道消息类型（KernalCache.EventPipeToView）；1是AsyncEventType.EventData
    /// </summary>
    public enum EventPipeMask_KernalToUI
    {
        SERVER_DISCONNECT = 2,
        SERVER_CONNECTED = 3,
        STOP_FAST_CAL = 4,
        ON_FAST_LOGIC_COMPLETE = 5,
    }
}
