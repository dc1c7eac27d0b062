namespace DRALEBEX
{
    /// <summary>
    /// One item of a reward shown to the player: its id, how many, and whether it came as a
    /// repeat (an item already owned, turned into something else).
    /// </summary>
    public class ItemdataInfo
    {
        public uint ItemId;
        public long ItemCnt;
        public bool IsRepeat;
    }
}
