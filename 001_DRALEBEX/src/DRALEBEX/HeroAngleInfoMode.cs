namespace DRALEBEX
{
    /// <summary>
    /// Used by KVAngleInfo.
    /// </summary>
    public enum HeroAngleInfoMode
    {
        Max = 0,
    }
}
