namespace DRALEBEX {
    /// <summary>
    /// Zone receive state that handlers read while a message is handed out: its head.
    /// </summary>
    public class NetstreamDecoder {
        public ZoneCmdHead RecvHead = new ZoneCmdHead();
    }
}
