using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Calls its update handlers on every Tick, dropping a handler once it returns true, and
    /// fires each timeout once its delay in seconds has passed. Tick's time is scaled by
    /// TimeScale. Handlers and timeouts added during a Tick start on the next one.
    /// </summary>
    public class XTimer : XTimerBase<TimeoutInfo>
    {
        public float TimeScale = 1f;

        readonly List<Func<float, bool>> mHandlers = new List<Func<float, bool>>();

        public void AddUpdateHandler(Func<float, bool> fn)
        {
            mHandlers.Add(fn);
        }

        public void RemoveUpdateHandler(Func<float, bool> fn)
        {
            int i = mHandlers.IndexOf(fn);
            if (i < 0)
            {
                return;
            }
            if (mTicking)
            {
                mHandlers[i] = null;
            }
            else
            {
                mHandlers.RemoveAt(i);
            }
        }

        public bool HaveUpdateHandler(Func<float, bool> fn)
        {
            return fn != null && mHandlers.Contains(fn);
        }

        /// <summary>
        /// Calls fn with the returned info after delay seconds; obj rides along as objValue.
        /// </summary>
        public TimeoutInfo SetTimeout(Action<TimeoutInfo> fn, double delay, object obj = null)
        {
            TimeoutInfo ti = new TimeoutInfo();
            ti.mFn = fn;
            ti.mTotalTime = (float)delay;
            ti.objValue = obj;
            ti.mTimer = this;
            mTimeouts.Add(ti);
            return ti;
        }

        /// <summary>
        /// Cancels every pending timeout that would call fn.
        /// </summary>
        public void RemoveTimeout(Action<TimeoutInfo> fn)
        {
            for (int i = 0; i < mTimeouts.Count; i++)
            {
                TimeoutInfo ti = mTimeouts[i];
                if (ti != null && ti.mFn == fn)
                {
                    CancelTimeout(ti);
                }
            }
        }

        public void RemoveAllHander()
        {
            for (int i = 0; i < mTimeouts.Count; i++)
            {
                if (mTimeouts[i] != null)
                {
                    mTimeouts[i].mTimer = null;
                }
            }
            if (mTicking)
            {
                for (int i = 0; i < mHandlers.Count; i++)
                {
                    mHandlers[i] = null;
                }
                for (int i = 0; i < mTimeouts.Count; i++)
                {
                    mTimeouts[i] = null;
                }
            }
            else
            {
                mHandlers.Clear();
                mTimeouts.Clear();
            }
        }

        public void Tick(float t)
        {
            t *= TimeScale;
            bool outer = !mTicking;
            mTicking = true;
            for (int i = 0, n = mHandlers.Count; i < n; i++)
            {
                Func<float, bool> fn = mHandlers[i];
                if (fn != null && fn(t))
                {
                    mHandlers[i] = null;
                }
            }
            TickTimeouts(t);
            if (outer)
            {
                mTicking = false;
                mHandlers.RemoveAll(IsNullHandler);
                mTimeouts.RemoveAll(IsNullTimeout);
            }
        }

        static bool IsNullHandler(Func<float, bool> fn)
        {
            return fn == null;
        }
    }
}
