/*
 * Tracks a set of owner objects and calls Dispose when a Release leaves the set empty. Retaining
 * the same owner twice counts once, and a Release when no owners are left still calls Dispose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class Ref : IDisposable
    {
        protected HashSet<object> mOwners = new HashSet<object>();
        
        public void Retain(object owner)
        {
            if (!mOwners.Contains(owner))
            {
                mOwners.Add(owner);
            }
        }
        public void Release(object owner)
        {
            if (mOwners.Contains(owner))
            {
                mOwners.Remove(owner);
            }

            if (mOwners.Count == 0)
            {
                Dispose();
            }
        }

        public virtual void Dispose()
        {
            // do nothing.
        }
    }
}
