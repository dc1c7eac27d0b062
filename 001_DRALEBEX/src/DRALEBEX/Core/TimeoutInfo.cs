namespace DRALEBEX
{
    /// <summary>
    /// One pending XTimer.SetTimeout: objValue and intValue carry the caller's data to the
    /// callback; Cancel (or TryDispose) stops it before it fires.
    /// </summary>
    public class TimeoutInfo : TimeoutInfoBase<TimeoutInfo>
    {
        public object objValue;
        public int intValue;
    }
}
