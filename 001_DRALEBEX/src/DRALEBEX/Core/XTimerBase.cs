using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// The timeouts of XTimer and XTimerF: while a Tick runs (mTicking) a fired or cancelled one is
    /// set to null in the list, which the Tick compacts after.
    /// </summary>
    public abstract class XTimerBase<TInfo> where TInfo : TimeoutInfoBase<TInfo>
    {
        protected readonly List<TInfo> mTimeouts = new List<TInfo>();
        protected bool mTicking;

        internal void CancelTimeout(TInfo ti)
        {
            int i = mTimeouts.IndexOf(ti);
            if (i >= 0)
            {
                if (mTicking)
                {
                    mTimeouts[i] = null;
                }
                else
                {
                    mTimeouts.RemoveAt(i);
                }
            }
            ti.mTimer = null;
        }

        /// <summary>
        /// Adds t to every pending timeout and fires those whose delay has passed.
        /// </summary>
        protected void TickTimeouts(float t)
        {
            for (int i = 0, n = mTimeouts.Count; i < n; i++)
            {
                TInfo ti = mTimeouts[i];
                if (ti == null)
                {
                    continue;
                }
                ti.mElapsedTime += t;
                if (ti.mElapsedTime >= ti.mTotalTime)
                {
                    mTimeouts[i] = null;
                    ti.mTimer = null;
                    if (ti.mFn != null)
                    {
                        ti.mFn(ti);
                    }
                }
            }
        }

        protected static bool IsNullTimeout(TInfo ti)
        {
            return ti == null;
        }
    }
}
