using System;

namespace DRALEBEX
{
    /// <summary>
    /// One pending XTimer.SetTimeout: objValue and intValue carry the caller's data to the
    /// callback; Cancel (or TryDispose) stops it before it fires.
    /// </summary>
    public class TimeoutInfo : IDisposable
    {
        public object objValue;
        public int intValue;

        internal Action<TimeoutInfo> mFn;
        internal float mElapsedTime;
        internal float mTotalTime;
        internal XTimer mTimer;

        public void Cancel()
        {
            if (mTimer != null)
            {
                mTimer.CancelTimeout(this);
            }
        }

        public void Dispose()
        {
            Cancel();
        }
    }
}
