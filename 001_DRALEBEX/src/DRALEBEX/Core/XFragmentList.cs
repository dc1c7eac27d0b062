using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// A list that can be walked while items are removed: Remove and RemoveAt only empty the slot
    /// (null) and count it in DeleteCount; Flush then closes the gaps, keeping the order.
    /// </summary>
    public class XFragmentList<T> where T : class
    {
        readonly List<T> mList = new List<T>();
        int mDeleteCount;

        public int Count
        {
            get { return mList.Count; }
        }

        public int DeleteCount
        {
            get { return mDeleteCount; }
        }

        public T this[int i]
        {
            get { return mList[i]; }
            set { mList[i] = value; }
        }

        public void Add(T item)
        {
            mList.Add(item);
        }

        public void Remove(T item)
        {
            int i = mList.IndexOf(item);
            if (i >= 0)
            {
                RemoveAt(i);
            }
        }

        public void RemoveAt(int i)
        {
            if (mList[i] != null)
            {
                mList[i] = null;
                mDeleteCount++;
            }
        }

        public void Flush()
        {
            if (mDeleteCount > 0)
            {
                mList.RemoveAll(IsNull);
                mDeleteCount = 0;
            }
        }

        public void Clear()
        {
            mList.Clear();
            mDeleteCount = 0;
        }

        static bool IsNull(T item)
        {
            return item == null;
        }
    }
}
