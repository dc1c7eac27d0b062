/*
 * Defers Release calls on queued items to a later Tick. AutoRelease and Add append to mNextList;
 * Tick swaps the two lists, calls Release on every item queued since the previous Tick, then
 * clears them. Items queued from inside a Release call land in the swapped-in list and are
 * released on the following Tick.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    public static class AutoReleaseExt
    {
        public static void AutoRelease(this IAutoRelease autoReleaseItem)
        {
            AutoReleasePool.Add(autoReleaseItem);
        }
    }

    public class AutoReleasePool

    {
        static AutoReleasePool()
        {
            AutoReleasePool.mList = new List<IAutoRelease>(32);
            AutoReleasePool.mNextList = new List<IAutoRelease>(32);
        }

        public static List<IAutoRelease> mList
        {
            get;
            private set;
        }

        public static List<IAutoRelease> mNextList
        {
            get;
            private set;
        }

        public static void Add(IAutoRelease autoReleaseItem)
        {
            mNextList.Add(autoReleaseItem);
        }

        public static void Tick()
        {
            //先Swap
            List<IAutoRelease> temp = mList;
            mList = mNextList;
            mNextList = temp;
            for (int i = 0, imax = mList.Count; i < imax; ++i)
            {
                IAutoRelease autoReleaseItem = mList[i];
                autoReleaseItem.Release();
            }
            mList.Clear();
        }
    }
}
