namespace DRALEBEX
{
    /// <summary>
    /// Used by KVBastionInfo.
    /// </summary>
    public enum BastionInfoMode
    {
        Max = 0,
    }
}
