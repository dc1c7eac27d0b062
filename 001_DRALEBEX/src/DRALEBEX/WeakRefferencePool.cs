/*
 * Recycles WeakReference objects through a static list used as a stack. Put clears the target and
 * pushes the reference; Get pops the last entry and retargets it, or allocates a new one when
 * mCount is zero. CleanUp drops the list and zeroes the count, so Get allocates until the next
 * Put.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public static class WeakRefferencePool
    {
        static List<WeakReference> mImpl = null;

        static int mCount = 0;

        public static WeakReference Get(object obj)
        {
            if (mCount > 0)
            {
                WeakReference res = mImpl[mCount - 1];
                mImpl.RemoveAt(mCount - 1);
                res.Target = obj;
                --mCount;
                return res;
            }
            else
            {
                return new WeakReference(obj);
            }
        }


        public static void Put(WeakReference wr)
        {
            if (mImpl == null)
            {
                mImpl = new List<WeakReference>();
            }
            wr.Target = null;
            mImpl.Add(wr);
            ++mCount;
        }

        public static void CleanUp()
        {
            mImpl = null;
            mCount = 0;
        }
    }
}
