namespace DRALEBEX
{
    /// <summary>
    /// Used by DataPlayerInfo.
    /// </summary>
    public enum ETextByte
    {
        TEXT_WAN = 0,
    }
}
