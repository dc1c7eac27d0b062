/*
 * Records adds and removes as an ordered log of flag and item pairs, then replays them onto a
 * target list in Flush and empties the log. Changes queued between flushes reach the target list
 * only when Flush runs.
 */
using System.Collections.Generic;
using System;


namespace DRALEBEX
{
    /// <summary>
    /// 批量操作
    /// </summary>
    public class XListOperation<T>
    {
        public List<bool> mOpTag;
        public List<T> mItems;        
        public bool Dirty;
        public int Count;
        public XListOperation()
        {
            mOpTag = new List<bool>();
            mItems = new List<T>();
        }
        public void Clear()
        {
            mOpTag.Clear();
            mItems.Clear();
            Count = 0;
            Dirty = false;
        }
        public void Flush(List<T> L)
        {
            try
            {
                // Nothing is replayed if no operation has been recorded since the last Clear.
                if (Dirty)
                {
                    var t = mOpTag;
                    var its = mItems;
                    for (int i = 0, imax = Count; i < imax; ++i)
                    {
                        var it = its[i];
                        // True entries add and false entries remove, in recorded order. Add(x)
                        // followed by Remove(x) leaves L unchanged if x was not already in it.
                        if (t[i]) 
                        {
                            L.Add(it); 
                        }
                        else
                        {
                            L.Remove(it);
                        }
                    }
                    // If replay throws, the catch discards the exception and this Clear is
                    // skipped, so the log stays as it was.
                    Clear();
                }
            }
            catch (Exception)
            {
            }
        }
        public void Add(T item) 
        {
            mOpTag.Add(true);
            mItems.Add(item);
            ++Count;
            Dirty = true;
        }
        public void Remove(T item) 
        {
            mOpTag.Add(false);
            mItems.Add(item);
            ++Count;
            Dirty = true;
        }
    }
}
