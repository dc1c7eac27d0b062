namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCommonCaluculateHit.
    /// </summary>
    public enum CaluPhase
    {
        PHASE_START = 1,
        PHASE_FINISH = 2,
        PHASE_FINISH_LFIXED = 3,
    }
}
