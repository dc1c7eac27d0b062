/*
 * Manages pooled cooldown counters. Create takes a CD from the pool, sets its duration and starts
 * tracking it. Update advances every tracked CD by Unity's frame delta, and Remove stops tracking
 * it, zeroes it and returns it to the pool. The most recently constructed tool is exposed through
 * the static Current, which Dispose clears. A CD is ready once its elapsed time reaches its
 * duration, and CheckAndReset uses up that readiness by restarting from zero.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class CDTool : IDisposable
    {
        private List<CD> CDList = new List<CD>();
        private XPool<CD> CDPool = new XPool<CD>();
        private bool mDisposed;
        public static CDTool Current;

        public CDTool()
        {
            if (Current != null)
            {
            }
            // A newer instance replaces any existing Current.
            Current = this;
        }

        public CD Create(float CDValue, bool coolDownNow = false)
        {
            var cd = CDPool.Get();
            cd.SetCDTime(CDValue);

            // coolDownNow makes the CD ready at once instead of after CDValue seconds.
            if (coolDownNow)
                cd.SetReady();

            CDList.Add(cd);

            return cd;
        }

        public void Remove(CD cd)
        {
            // List.Remove drops only the first match. Reset runs before pooling, and Create does
            // not reset, so this is what lets a reused CD start at zero elapsed.
            CDList.Remove(cd);
            cd.Reset();
            CDPool.Put(cd);
        }

        public void Update()
        {
            for(var i =0; i < CDList.Count;++i)
            {
                var cd = CDList[i];
                cd.Update();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                CDList = CDList.TryDispose();
                CDPool = CDPool.TryDispose();
                Current = null;
            }
        }

        #endregion
    }

    public class CD : IDisposable
    {
        private bool mDisposed;
        private float mElapsedTime;
        private float mCDTime;

        public CD()
        {
        }

        public bool Check()
        {
            // Ready when elapsed meets the duration; e.g. with mCDTime 1.5 it turns true on the
            // frame where elapsed reaches 1.5. A duration of 0 or less is ready at once.
            return mElapsedTime >= mCDTime;
        }

        public bool CheckAndReset()
        {
            if (Check())
            {
                mElapsedTime = 0;
                return true;
            }
            return false;
        }

        public void SetReady()
        {
            // float.MaxValue satisfies any duration in Check, and adding small frame deltas to it
            // leaves it at MaxValue.
            mElapsedTime = float.MaxValue;
        }

        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                Reset();
            }
        }

        public void Update()
        {
            // Reads Unity's frame delta itself, so callers pass no time and the time scale affects
            // the count.
            mElapsedTime += UnityEngine.Time.deltaTime;
        }

        public void Reset()
        {
            mElapsedTime = 0;
        }

        public void SetCDTime(float time)
        {
            mCDTime = time;
        }
    }
}
