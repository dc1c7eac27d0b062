namespace DRALEBEX
{
    /// <summary>
    /// One pending XTimerF.SetTimeout; Cancel (or TryDispose) stops it before it fires.
    /// </summary>
    public class TimeoutInfoF : TimeoutInfoBase<TimeoutInfoF>
    {
    }
}
