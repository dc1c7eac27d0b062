/*
 * Keeps the timed action requests for one body half in a pooled list of KAnimTimeout entries,
 * where the entry with the highest Val decides what plays. Append admits requests against the
 * current maximum, and Tick expires finished entries. StopPriority removes one priority, then
 * tells the IKAnimImpl to play the new top action or to return the half chosen by SetUpper to
 * automatic selection. Removed or rejected entries go back to the pool manager.
 */
namespace DRALEBEX
{
    public class KAnimLayer : System.Collections.Generic.List<KAnimTimeout>
    {
		IKAnimImpl mImpl;
        bool mIsUpper;
		public bool mInPool;
        public KAnimLayer()
        {
        }

        /// <summary>
        /// Scratch list shared by StopPriority and Tick, so entries are collected first and removed
        /// afterwards, never while the layer itself is being iterated.
        /// </summary>
        System.Collections.Generic.List<KAnimTimeout> tmpList = new System.Collections.Generic.List<KAnimTimeout>();
        public void SetUpper(bool b)
        {
            this.mIsUpper = b;
        }
        public void SetImpl(IKAnimImpl impl)
        {
            mImpl = impl;
        }

        /// <summary>
        /// Scans from the end and replaces only on a strictly greater Val, so among ties the
        /// latest-added wins: for Vals [2, 5, 5] it returns the entry at index 2. Null when empty.
        /// </summary>
        public KAnimTimeout Max
        {
            get
            {
                KAnimTimeout ret = null;
                if (this.Count > 0)
                {
                    for(int i = Count - 1; i >= 0; --i)
                    {
                        if(ret == null)
                        {
                            ret = this[i];
                            continue;
                        }

                        KAnimTimeout item = this[i];
                        if (item.Val > ret.Val)
                            ret = item;
                    }
                }
                return ret;
            }
        }

        public void ClearList()
        {
            KPoolManager pool = KernalCache.Instance.PoolManager;
            for (int i = 0; i < this.Count; i++)
            {
                pool.PutAnimTimeout(this[i]);
            }
            this.Clear();
        }
        /// <summary>
        /// Without clear, a request below the current maximum (0 on an empty list) is pooled and
        /// rejected with false, so the caller must not reuse it. An equal request replaces the top
        /// entry, and a higher one is added beside it. With max 3, Val 1 is rejected, Val 3
        /// replaces, and Val 5 leaves both 3 and 5 in the list.
        /// </summary>
        public bool Append(KAnimTimeout anim, bool clear = false)
        {
            KPoolManager pool = KernalCache.Instance.PoolManager;
            if (clear)
            {
                ClearList();
                Add(anim);
            }
            else
            {
                KAnimTimeout upAnim = Max;
                int val = upAnim != null ? upAnim.Val : 0;
                if (anim.Val < val)
                {
                    pool.PutAnimTimeout(anim);
                    return false;
                }
                else if (anim.Val == val)
                {
                    if (upAnim != null)
                    {
                        Remove(upAnim);
                        pool.PutAnimTimeout(upAnim);
                    }
                    Add(anim);
                }
                else
                {
                    Add(anim);
                }
            }
			return true;
        }

        public bool Append(LFixed time, E_KActPriority.PriorityInfo p, string act = null, bool clear = false)
        {
            KAnimTimeout anim = KernalCache.Instance.PoolManager.GetAnimTimeout().Set(time, p, act);
			return Append(anim, clear);
        }

        /// <summary>
        /// Removes every entry whose Val equals the priority, then re-decides the half. An empty
        /// layer switches it to automatic idle; otherwise the action of the remaining Max is
        /// pushed. Nothing is sent when no impl is set.
        /// </summary>
        public void StopPriority(E_KActPriority.PriorityInfo p)
        {
            KPoolManager pool = KernalCache.Instance.PoolManager;
            tmpList.Clear();
            for (int i = 0, list_count = this.Count; i < list_count; ++i)
            {
                KAnimTimeout item = this[i];
                if (item.Val == p.myPriority)
                    tmpList.Add(item);
            }
            for (int i = 0, tmpCount = tmpList.Count; i < tmpCount; ++i)
            {
                KAnimTimeout item = tmpList[i];
                this.Remove(item);
                pool.PutAnimTimeout(item);
            }

            if (this.Count == 0)
            {
                if (mImpl != null)
                {
                    if (mIsUpper)
                        mImpl.AutoIdleUp();
                    else
                        mImpl.AutoIdleLow();
                }
            }
            else
            {
                KAnimTimeout maxAnim = this.Max;
                if (mImpl != null)
                {
                    if (mIsUpper)
                        mImpl.PlayUpAct(maxAnim.mAct);
                    else
                        mImpl.PlayLowAct(maxAnim.mAct);
                }
            }
        }

        /// <summary>
        /// An entry whose Tick returns true has finished and is pooled. The return value says
        /// whether any finished, and Out receives the current top entry or null. The impl is not
        /// notified here.
        /// </summary>
        public bool Tick(ref KAnimTimeout Out)
        {
            KPoolManager pool = KernalCache.Instance.PoolManager;

            bool needStopPriority = false;
            if (this.Count > 0)
            {
                tmpList.Clear();
                for (int i = 0, limit = this.Count; i < limit; ++i)
                {
                    var item = this[i];
                    if (item.Tick())
                    {
                        tmpList.Add(item);
                    }
                }
                if (tmpList.Count > 0)
                {
                    for (int i = 0, limit = tmpList.Count; i < limit; ++i)
                    {
                        KAnimTimeout item = tmpList[i];
                        this.Remove(item);
                        pool.PutAnimTimeout(item);
                        needStopPriority = true;
                    }
                }
            }
            Out = Max;
            return needStopPriority;
        }
    }
}
