/*
 * Keeps weak references to pools registered for automatic cleanup. CleanCached clears every pool
 * still alive and drops the entries whose pool has been collected. It also drops pools flagged
 * RemoveWhenAutoCleanup after clearing them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{/// <summary>
    /// 资源管理器
    /// </summary>
    public class PoolManager : List<WeakReference>
    {
        public static readonly PoolManager sInstance = new PoolManager();
        public void CleanCached()
        {
            // Walking backwards keeps RemoveAt from shifting entries that have not been visited
            // yet.
            for (var i = Count - 1; i >= 0; --i)
            {
                var weakRef = this[i];
                IPool pool = weakRef.Target as IPool;
                if (pool != null)
                {
	                
                }
                else
                {
                    RemoveAt(i);
                    continue;
                }
                pool.Clear();
                if (pool.RemoveWhenAutoCleanup)
                {
                    RemoveAt(i);
                }
            }
        }

        public static void AddToAutoCleanUpList(IPool pool)
        {
            // A weak reference lets a pool be collected even while it is listed here.
            sInstance.Add(new WeakReference(pool));
        }
    }
}
