/*
 * Free list of reusable command objects: Get pops the most recently Put item, or creates a new T
 * when empty, and Put appends, creating the list on first use. The constructor registers the pool
 * with the VMCache singleton for automatic cleanup, and CleanUp drops all pooled items. Dispose
 * runs CleanUp only on its first call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace DRALEBEX
{
    public class VMPool<T>
        :
        IDisposable
        ,
        ICleanUpHandler
        where T : class, IVMCmd, new()
    {
        bool mDisposed = false;

        List<T> mImpl;

        /// <summary>
        /// Tracks mImpl.Count; Get and Put keep the two equal. Put does not reject duplicates, so
        /// callers guard with mInPool.
        /// </summary>
        int mCount = 0;

        const int ORIGIN_CAPACITY = 8;

        public VMPool()
        {
            SimpleSingleton<VMCache>.Instance.SetAutoCleanup(this);
        }

        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }

            CleanUp();
        }

        public void CleanUp()
        {
            if (null != mImpl)
            {
                for (int i = 0, count = mCount; i < count; ++i)
                {
                    mImpl[i] = null;
                }
                mImpl = null;
            }
            mCount = 0;
        }

        public T Get()
        {
            T ret = null;

            if (mCount > 0)
            {
                --mCount;
                ret = mImpl[mCount];
                mImpl.RemoveAt(mCount);
            }
            else
            {
                ret = new T();
            }

            return ret;
        }

        public void Put(T item)
        {
            if (null == mImpl)
            {
                mImpl = new List<T>(ORIGIN_CAPACITY);
            }

            mImpl.Add(item);
            ++mCount;
        }
    }

}
