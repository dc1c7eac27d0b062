namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCommonCountDown.
    /// </summary>
    public enum CountDownPhase
    {
        PHASE_START = 1,
        PHASE_TIMEOUT = 2,
        PHASE_STOP = 3,
        PHASE_UPDATE = 4,
        PHASE_END = 5,
    }
}
