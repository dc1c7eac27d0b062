using System;

namespace DRALEBEX
{
    /// <summary>
    /// One pending XTimerF.SetTimeout; Cancel (or TryDispose) stops it before it fires.
    /// </summary>
    public class TimeoutInfoF : IDisposable
    {
        internal Action<TimeoutInfoF> mFn;
        internal float mElapsedTime;
        internal float mTotalTime;
        internal XTimerF mTimer;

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
