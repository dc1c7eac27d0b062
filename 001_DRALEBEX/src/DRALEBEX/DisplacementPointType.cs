namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCommonDisplacement.
    /// </summary>
    public enum DisplacementPointType
    {
        PHASE_START = 1,
        PHASE_END = 2,
        PHASE_TARGET = 3,
        PHASE_END_OTHER = 4,
    }
}
