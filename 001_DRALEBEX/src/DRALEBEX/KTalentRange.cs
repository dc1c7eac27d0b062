namespace DRALEBEX
{
    /// <summary>
    /// Used by KOccupyPoints.
    /// </summary>
    public enum KTalentRange
    {
        IN_OCCUPY_POINT = 0,
    }
}
