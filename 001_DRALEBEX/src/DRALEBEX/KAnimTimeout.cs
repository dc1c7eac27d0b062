/*
 * Represents one timed animation entry: an action name, a priority and a duration. Tick advances
 * it by one fixed frame per call. Val yields 0 when no priority is set.
 */
namespace DRALEBEX
{
    public class KAnimTimeout
    {
        public E_KActPriority.PriorityInfo mPriority;
        public LFixed mElapsedTime;
        public LFixed mTotalTime;
        public string mAct;
        public bool mInPool = false;

        public int Val { get { return mPriority != null ? mPriority.myPriority : 0; } }

        /// <summary>
        /// Returns true once elapsed time reaches the total, compared on raw L values. For example,
        /// a total of zero is finished on the first tick.
        /// </summary>
        public bool Tick()
        {
            mElapsedTime += GameConfig.FTime;
            if (mElapsedTime.L >= mTotalTime.L)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears only when a priority is set; mAct and mInPool keep their values.
        /// </summary>
        public KAnimTimeout Reset()
        {
            if (mPriority != null)
            {
                mPriority = null;
                mElapsedTime = LFixed.zero;
                mTotalTime = LFixed.zero;
            }
            return this;
        }

        public KAnimTimeout Set(LFixed during, E_KActPriority.PriorityInfo p, string act)
        {
            mPriority = p;
            mElapsedTime = LFixed.zero;
            mTotalTime = during;
            mAct = act;
            return this;
        }
    }
}
