using System;

namespace DRALEBEX
{
    /// <summary>
    /// One pending timeout of an XTimerBase (XTimer's TimeoutInfo, XTimerF's TimeoutInfoF); Cancel
    /// (or TryDispose) stops it before it fires.
    /// </summary>
    public abstract class TimeoutInfoBase<TInfo> : IDisposable where TInfo : TimeoutInfoBase<TInfo>
    {
        internal Action<TInfo> mFn;
        internal float mElapsedTime;
        internal float mTotalTime;
        internal XTimerBase<TInfo> mTimer;

        public void Cancel()
        {
            if (mTimer != null)
            {
                mTimer.CancelTimeout((TInfo)this);
            }
        }

        public void Dispose()
        {
            Cancel();
        }
    }
}
