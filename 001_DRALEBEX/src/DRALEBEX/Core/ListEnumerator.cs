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
        public static readonly XPool<ListEnumerator<T>> sPool = new XPool<ListEnumerator<T>>();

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
