/*
 * Cooldown timed by the wall clock, DateTime.Now, rather than by frame deltas, so it keeps running
 * while frames are not updated. When CheckAndReset reports ready, it restarts the cooldown from
 * that moment.
 */
using System;

namespace DRALEBEX
{
    public class SystemCD
    {
        private float mDuration;
        private DateTime mOldTime;

        public SystemCD(float duration)
        {
            mDuration = duration;
            mOldTime = DateTime.Now;
        }

        public bool CheckAndReset()
        {
            var ret = false;
            var now = DateTime.Now;
            var delta = (now - mOldTime).TotalSeconds;
            if (delta >= mDuration)
            {
                ret = true;
                mOldTime = now;
            }

            return ret;
        }

        public void SetReady()
        {
            var now = DateTime.Now;
            var span = TimeSpan.FromSeconds(mDuration);
            // Backdating by the duration makes the next CheckAndReset succeed.
            mOldTime = now - span;
        }
    }
}
