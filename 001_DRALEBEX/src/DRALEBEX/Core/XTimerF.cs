using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// The UI's timer during battle: update handlers take no time and are dropped once they
    /// return true; timeouts fire once their delay in seconds has passed. It is stepped by
    /// GlobalLogic.gTimer, which it joins when made.
    /// </summary>
    public class XTimerF : XTimerBase<TimeoutInfoF>
    {
        readonly List<Func<bool>> mHandlers = new List<Func<bool>>();

        public XTimerF()
        {
            GlobalLogic.gTimer.AddUpdateHandler(Tick);
        }

        public void AddUpdateHandler(Func<bool> fn)
        {
            mHandlers.Add(fn);
        }

        public void RemoveUpdateHandler(Func<bool> fn)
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

        public TimeoutInfoF SetTimeout(Action<TimeoutInfoF> fn, float delay)
        {
            TimeoutInfoF ti = new TimeoutInfoF();
            ti.mFn = fn;
            ti.mTotalTime = delay;
            ti.mTimer = this;
            mTimeouts.Add(ti);
            return ti;
        }

        bool Tick(float t)
        {
            mTicking = true;
            for (int i = 0, n = mHandlers.Count; i < n; i++)
            {
                Func<bool> fn = mHandlers[i];
                if (fn != null && fn())
                {
                    mHandlers[i] = null;
                }
            }
            TickTimeouts(t);
            mTicking = false;
            mHandlers.RemoveAll(IsNullHandler);
            mTimeouts.RemoveAll(IsNullTimeout);
            return false;
        }

        static bool IsNullHandler(Func<bool> fn)
        {
            return fn == null;
        }
    }
}
