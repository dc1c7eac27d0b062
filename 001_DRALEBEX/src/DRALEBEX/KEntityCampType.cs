namespace DRALEBEX
{
    /// <summary>
    /// Used by KOccupyPointLogic.
    /// </summary>
    public enum KEntityCampType
    {
        KEntityCampType_Participant = 0,
        KEntityCampType_Range = 1,
    }
}
