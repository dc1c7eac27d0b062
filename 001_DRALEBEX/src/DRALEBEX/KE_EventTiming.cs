namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpStickyChargeMove, KOpStopActionInstant, KOpStorage ....
    /// </summary>
    public enum KE_EventTiming
    {
        EET_Status2 = 1,
        EET_Status1 = 2,
        EET_BeReset = 3,
        EET_EnterStick = 4,
        EET_EnterFloor = 5,
    }
}
