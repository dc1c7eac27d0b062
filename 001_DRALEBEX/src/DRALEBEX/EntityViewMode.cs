namespace DRALEBEX
{
    /// <summary>
    /// Used by KVBastionHitData.
    /// </summary>
    public enum EntityViewMode
    {
        BastionHit = 0,
    }
}
