using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Calls its handlers once every interval (in seconds), driven by GlobalLogic.gTimer. A
    /// handler removed during a tick is skipped from then on; one added meanwhile waits for the
    /// next tick.
    /// </summary>
    public class SecondsTimer
    {
        private readonly float mInterval;
        private float mElapsed;
        private readonly List<Action> mHandlers = new List<Action>();
        private int mDepth;

        public SecondsTimer(float interval)
        {
            mInterval = interval;
            GlobalLogic.gTimer.AddUpdateHandler(Tick);
        }

        public void SetTimer(Action handler)
        {
            if (!mHandlers.Contains(handler))
            {
                mHandlers.Add(handler);
            }
        }

        public void RemoveTimer(Action handler)
        {
            int i = mHandlers.IndexOf(handler);
            if (i >= 0)
            {
                mHandlers[i] = null;
            }
        }

        private bool Tick(float t)
        {
            mElapsed += t;
            while (mElapsed >= mInterval)
            {
                mElapsed -= mInterval;
                mDepth++;
                for (int i = 0, n = mHandlers.Count; i < n; i++)
                {
                    Action h = mHandlers[i];
                    if (h != null)
                    {
                        h();
                    }
                }
                mDepth--;
            }
            if (mDepth == 0)
            {
                mHandlers.RemoveAll(h => h == null);
            }
            return false;
        }
    }
}
