using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// A list that callers may change while walking it: AddDelay and RemoveDelay only note the
    /// change, and Flush applies the noted changes in the order they were made.
    /// </summary>
    public class XArray<T> : XList<T>
    {
        readonly List<T> mPending = new List<T>();
        readonly List<bool> mPendingAdd = new List<bool>();

        public void AddDelay(T item)
        {
            mPending.Add(item);
            mPendingAdd.Add(true);
        }

        public void RemoveDelay(T item)
        {
            mPending.Add(item);
            mPendingAdd.Add(false);
        }

        public void Flush()
        {
            for (int i = 0, n = mPending.Count; i < n; i++)
            {
                if (mPendingAdd[i])
                {
                    Add(mPending[i]);
                }
                else
                {
                    Remove(mPending[i]);
                }
            }
            mPending.Clear();
            mPendingAdd.Clear();
        }

        /// <summary>
        /// Empties the list and drops the changes not yet flushed.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            mPending.Clear();
            mPendingAdd.Clear();
        }
    }
}
