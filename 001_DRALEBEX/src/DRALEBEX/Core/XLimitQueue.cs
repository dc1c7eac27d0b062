using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// A queue shared between threads that holds at most its limit: an Enqueue past the limit
    /// pushes the oldest item out and hands it to OnExtruded.
    /// </summary>
    public class XLimitQueue<T> : IDisposable
    {
        public Action<T> OnExtruded;

        readonly Queue<T> mQueue = new Queue<T>();
        readonly int mLimit;

        public XLimitQueue(int limit)
        {
            mLimit = limit;
        }

        public int Count
        {
            get
            {
                lock (mQueue)
                {
                    return mQueue.Count;
                }
            }
        }

        public void Enqueue(T item)
        {
            T extruded = default(T);
            bool hasExtruded = false;
            lock (mQueue)
            {
                mQueue.Enqueue(item);
                // A limit of 0 or less means the queue never extrudes.
                if (mLimit > 0 && mQueue.Count > mLimit)
                {
                    extruded = mQueue.Dequeue();
                    hasExtruded = true;
                }
            }
            // The callback runs after the lock is released, so other threads are not held while it
            // runs.
            if (hasExtruded && OnExtruded != null)
            {
                OnExtruded(extruded);
            }
        }

        public T Dequeue()
        {
            lock (mQueue)
            {
                // Dequeue and Peek on an empty queue throw InvalidOperationException, as Queue<T>
                // does.
                return mQueue.Dequeue();
            }
        }

        public T Peek()
        {
            lock (mQueue)
            {
                return mQueue.Peek();
            }
        }

        public void Dispose()
        {
            lock (mQueue)
            {
                mQueue.Clear();
            }
            // Items dropped by Dispose are not passed to OnExtruded.
            OnExtruded = null;
        }
    }
}
