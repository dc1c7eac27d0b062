using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// The handlers of one command. ForEach hands each to the iterator, which holds the
    /// arguments and makes the call; a handler removed during ForEach is skipped from then on.
    /// </summary>
    public class XFnList<D> where D : class
    {
        public interface IIterator
        {
            void Call(D fn);
        }

        readonly List<D> mList = new List<D>();
        int mDepth;

        public int Count
        {
            get { return mList.Count; }
        }

        public void Add(D fn)
        {
            if (!mList.Contains(fn))
            {
                mList.Add(fn);
            }
        }

        public void Remove(D fn)
        {
            int i = mList.IndexOf(fn);
            if (i >= 0)
            {
                mList[i] = null;
            }
        }

        public void ForEach(IIterator it)
        {
            mDepth++;
            for (int i = 0, n = mList.Count; i < n; i++)
            {
                D fn = mList[i];
                if (fn != null)
                {
                    it.Call(fn);
                }
            }
            mDepth--;
            if (mDepth == 0)
            {
                mList.RemoveAll(IsNull);
            }
        }

        static bool IsNull(D fn)
        {
            return fn == null;
        }
    }
}
