using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Reuses objects of T: Get hands back a put-away one or makes a new one with mCreator (or
    /// T's parameterless constructor) and calls mGetHandler on it; Put calls mPutHandler on the object and keeps it.
    /// </summary>
    public class XPool<T> : IPool, IDisposable where T : class
    {
        public Func<T> mCreator;
        public Action<T> mPutHandler;
        public Action<T> mGetHandler;

        readonly Stack<T> mItems = new Stack<T>();
        bool mRemoveWhenAutoCleanup;

        public XPool()
        {
        }

        public XPool(Func<T> creator)
        {
            mCreator = creator;
        }

        public int Count
        {
            get { return mItems.Count; }
        }

        public T Get()
        {
            // mGetHandler runs on both reused and newly created items.
            T item = mItems.Count > 0 ? mItems.Pop() : Create();
            if (mGetHandler != null)
            {
                mGetHandler(item);
            }
            return item;
        }

        public void Put(T item)
        {
            // A null is ignored, and so is an object that is not a T when it arrives through PutX.
            if (item == null)
            {
                return;
            }
            if (mPutHandler != null)
            {
                mPutHandler(item);
            }
            // Duplicates are not checked: an object put twice is stored twice and can be handed
            // out twice.
            mItems.Push(item);
        }

        public object GetX()
        {
            return Get();
        }

        public void PutX(object item)
        {
            Put(item as T);
        }

        public void Clear()
        {
            mItems.Clear();
        }

        public bool RemoveWhenAutoCleanup
        {
            get { return mRemoveWhenAutoCleanup; }
        }

        /// <summary>
        /// Returns the pool so the call can be chained.
        /// </summary>
        public IPool SetRemoveWhenAutoCleanup()
        {
            mRemoveWhenAutoCleanup = true;
            return this;
        }

        public void MakeReserveItems(int count)
        {
            // Fills up to count in total, counting items already held. Reserved items pass through
            // neither handler.
            for (int i = mItems.Count; i < count; i++)
            {
                mItems.Push(Create());
            }
        }

        public void Dispose()
        {
            mItems.Clear();
            mCreator = null;
            mPutHandler = null;
            mGetHandler = null;
        }

        T Create()
        {
            if (mCreator != null)
            {
                return mCreator();
            }
            // Without mCreator, T needs a public parameterless constructor, or this throws at run
            // time.
            return Activator.CreateInstance<T>();
        }
    }
}
