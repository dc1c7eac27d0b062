namespace DRALEBEX
{
    /// <summary>
    /// 时机ID 1..5，与各原子ActionInfo的说明一致
    /// </summary>
    public enum KE_EventTiming
    {
        EET_Status1 = 1,
        EET_Status2 = 2,
        EET_EnterFloor = 3,
        EET_EnterStick = 4,
        EET_BeReset = 5,
    }
}
