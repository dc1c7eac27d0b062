namespace DRALEBEX
{
    /// <summary>
    /// Used by KOccupyPoints.
    /// </summary>
    public enum KHeroTagType
    {
        OCCUPY_POINT = 0,
    }
}
