/*
 * Plain data holder: an id, total and elapsed times, an integer list mMutex and an untyped
 * context.
 */
using System.Collections.Generic;
namespace DRALEBEX
{
    public class BuffInfo
    {
        public int mID;

        public float mTotalTime;

        public float mElapsedTime;

        public List<int> mMutex;

        public object mContext;

        

        public BuffInfo()
        {

        }
    }
}
