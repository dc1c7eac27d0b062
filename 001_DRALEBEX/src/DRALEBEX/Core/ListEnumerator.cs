using System.Collections;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// The enumerator XList hands out for foreach: taken from sPool and put back there when the
    /// foreach disposes it, so walking a list allocates nothing.
    /// </summary>
    public class ListEnumerator<T> : IEnumerator<T>
    {
        /// <summary>
        /// The enumerators put back, shared by every thread that walks an XList of T.
        /// </summary>
        public class Pool
        {
            readonly Stack<ListEnumerator<T>> mItems = new Stack<ListEnumerator<T>>();

            public ListEnumerator<T> Get()
            {
                lock (mItems)
                {
                    return mItems.Count > 0 ? mItems.Pop() : new ListEnumerator<T>();
                }
            }

            public void Put(ListEnumerator<T> item)
            {
                lock (mItems)
                {
                    mItems.Push(item);
                }
            }
        }

        public static readonly Pool sPool = new Pool();

        List<T> mList;
        int mIndex = -1;

        public void SetList(List<T> list)
        {
            mList = list;
            mIndex = -1;
        }

        public T Current
        {
            get { return mList[mIndex]; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            mIndex++;
            return mIndex < mList.Count;
        }

        public void Reset()
        {
            mIndex = -1;
        }

        public void Dispose()
        {
            mList = null;
            mIndex = -1;
            sPool.Put(this);
        }
    }
}
