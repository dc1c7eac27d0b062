namespace DRALEBEX {
    /// <summary>
    /// The head of the zone message last received: sid, cmd, length, and uid, the role the
    /// message is for.
    /// </summary>
    public class ZoneCmdHead {
        public short sid;
        public uint cmd;
        public int length;
        public ulong uid;
    }
}
