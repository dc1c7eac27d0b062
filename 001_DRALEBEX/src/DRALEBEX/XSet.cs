/*
 * Two flag-array sets for small integer ids, with one bool per id. Each id set to true is also
 * logged in mUsedItems, so ClearUsedItems resets only those entries instead of the whole array.
 * The generic set takes the id from each item's Order, and the plain one takes the index itself.
 * The array never grows, so an id of capacity or more is out of range.
 */
using System.Collections.Generic;
namespace DRALEBEX
{
    /// <summary>
    /// 限定UID 位掩码 的集合
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class XSet<T>
        where T : ISetItem
    {
        public bool[] mItems;
        /// <summary>
        /// 已经用过的位
        /// </summary>
        public List<int> mUsedItems;
        public XSet(int capacity)
        {
            mItems = new bool[capacity];
            mUsedItems = new List<int>(capacity);
        }
        public bool Contains(T it)
        {
            return mItems[it.Order];
        }
        public void Add(T it)
        {
            int k = it.Order;
            // The flag is tested before logging, so each id is logged once; e.g. adding order 3
            // twice leaves the log as [3].
            if (!mItems[k])
            {
                mItems[k] = true;
                mUsedItems.Add(k);
            }
        }
        public void ClearUsedItems()
        {
            for (int i = 0, imax = mUsedItems.Count; i < imax; ++i)
            {
                int id = mUsedItems[i];
                // The cost grows with the ids added since the last clear, not with capacity.
                mItems[id] = false;
            }
            mUsedItems.Clear();
        }
    }

    /// <summary>
    /// The same set over plain indices in [0, capacity).
    /// </summary>
    public class XSet
    {
        public bool[] mItems;
        public List<int> mUsedItems;
        public XSet(int capacity)
        {
            mItems = new bool[capacity];
            mUsedItems = new List<int>(capacity);
        }
        public void Add(int k)
        {
            // The same single-logging rule as the generic set applies to plain indexes.
            if (!mItems[k])
            {
                mItems[k] = true;
                mUsedItems.Add(k);
            }
        }
        /// <summary>
        /// True when k was already in the set; otherwise adds it and returns false.
        /// </summary>
        public bool CheckAndAdd(int k)
        {
            if (mItems[k])
                return true;
            mItems[k] = true;
            mUsedItems.Add(k);
            return false;
        }
        public void ClearUsedItems()
        {
            for (int i = 0, imax = mUsedItems.Count; i < imax; ++i)
                mItems[mUsedItems[i]] = false;
            mUsedItems.Clear();
        }
    }
}
