/*
 * Runs byte buffers through MergeLogic.Record.UnpackAsync on a pool of background workers, all
 * sharing the path prefix in sPrefix. Push passes each buffer to MakeThread, which hands it to a
 * reused or new worker. If no worker is available, the buffer waits in mDataQueue until a later
 * TryExecuteNext call finds one. A worker polls for its buffer, unpacks it, then moves itself from
 * mUsingList to mFreeList while locking the pool, the same lock MakeThread and Dispose take.
 * CheckIsFinished looks only at the using list, not at the queue.
 */
using System;
using System.Threading;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class AsyncUnpackLogic : IDisposable
    {
        public static int sTotalFiles = 1;
        public static int sUnpackedCount = 0;

        public static AsyncUnpackLogic sMonitor;
        public static string sPrefix;

        private Queue<byte[]> mDataQueue = new Queue<byte[]>();

        public List<AsyncUnpack> mUsingList = new List<AsyncUnpack>();
        public List<AsyncUnpack> mFreeList = new List<AsyncUnpack>();

        private bool mDisposed = false;

        private int mCurThreadCount = 0;

        private const int MAX_THREAD_COUNT = 4;

        /// <summary>
        /// The counters and sMonitor are static, so each new pool resets them and becomes the one
        /// sMonitor points to.
        /// </summary>
        public AsyncUnpackLogic(int totalFiles)
        {
            sTotalFiles = totalFiles;
            sUnpackedCount = 0;

            sMonitor = this;
        }
        /// <summary>
        /// Fraction of sUnpackedCount over sTotalFiles, e.g. 3 of 12 gives 0.25; because the
        /// division is float, a zero total gives infinity or NaN rather than an exception.
        /// </summary>
        public static float Percents
        {
            get
            {
                return 1.0f * sUnpackedCount / sTotalFiles;
            }
        }
        /// <summary>
        /// Only the first call does work. It stops every worker in both lists, so each worker's
        /// loop exits at its next check, then empties both lists under the pool lock.
        /// </summary>
        public virtual void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }
            lock (this)
            {
                for (int i = 0, imax = mUsingList.Count; i < imax; i++)
                {
                    AsyncUnpack tAsyncUnpack = mUsingList[i];
                    tAsyncUnpack.Dispose();
                }
                for (int i = 0, imax = mFreeList.Count; i < imax; i++)
                {
                    AsyncUnpack tAsyncUnpack = mFreeList[i];
                    tAsyncUnpack.Dispose();
                }
                mUsingList.Clear();
                mFreeList.Clear();
            }
        }
        /// <summary>
        /// Takes the most recently freed worker first, or else creates one while mCurThreadCount is
        /// below MAX_THREAD_COUNT. It returns null when neither is possible, and both callers treat
        /// that as a sign to queue the buffer.
        /// </summary>
        private AsyncUnpack MakeThread(byte[] data)
        {
            AsyncUnpack tAsyncUnpack = null;
            bool tMakeNew = true;

            lock (this)
            {
                int tFreeCount = mFreeList.Count;
                if (tFreeCount > 0)
                {
                    tAsyncUnpack = mFreeList[tFreeCount - 1];
                    mFreeList.RemoveAt(tFreeCount - 1);
                    mUsingList.Add(tAsyncUnpack);

                    tMakeNew = false;
                }
            }
            if (tMakeNew)
            {
                if (mCurThreadCount < MAX_THREAD_COUNT)
                {
                    mCurThreadCount++;
                    tAsyncUnpack = new AsyncUnpack();
                    // Set before Run so the worker has a pool to lock when it finishes its buffer.
                    tAsyncUnpack.mParent = this;
                    lock (this)
                    {
                        mUsingList.Add(tAsyncUnpack);
                    }
                }
            }
            if (tAsyncUnpack != null)
            {
                tAsyncUnpack.Run(data);
            }
            return tAsyncUnpack;
        }
        public void Push(byte[] data)
        {
            AsyncUnpack tAsyncUnpack = MakeThread(data);
            if (tAsyncUnpack == null)
            {
                lock (mDataQueue)
                {
                    mDataQueue.Enqueue(data);
                }
            }
        }
        /// <summary>
        /// Moves at most one queued buffer per call. If there is still no worker, the buffer goes
        /// back to the tail, so queued buffers can change order.
        /// </summary>
        public void TryExecuteNext()
        {
            byte[] data = null;
            lock (mDataQueue)
            {
                if (mDataQueue.Count > 0)
                {
                    data = mDataQueue.Dequeue();
                }
            }
            if (data != null)
            {
                AsyncUnpack tAsyncUnpack = MakeThread(data);
                if (tAsyncUnpack == null)
                {
                    lock (mDataQueue)
                    {
                        mDataQueue.Enqueue(data);
                    }
                }
            }
        }
        public bool CheckIsFinished()
        {
            return mUsingList.Count == 0;
        }
    }

    /// <summary>
    /// A worker owning one background thread, started in the constructor, that loops until Dispose
    /// clears mAlive and sleeps 10 ms between checks while it has no buffer.
    /// </summary>
    public class AsyncUnpack
    {
        public class Context
        {
            public byte[] mData;
        }
        private bool mAlive;
        private bool mDisposed;

        public byte[] mContext = null;
        public AsyncUnpackLogic mParent;

        public AsyncUnpack()
        {
            mAlive = true;
            Thread tThread = new Thread(new ThreadStart(OnRun));
            tThread.Start();
        }
        ~AsyncUnpack()
        {
            Dispose();
        }
        private void OnRun()
        {
            while (mAlive)
            {
                if(mContext!=null)
                {
                    lock(mContext)
                    {
                        MergeLogic.Record.UnpackAsync(mContext, AsyncUnpackLogic.sPrefix);
                        mContext = null;
                    }
                    // mContext is cleared before the worker rejoins the free list, so a worker
                    // taken from that list holds no pending buffer.
                    lock (mParent)
                    {                        
                        mParent.mFreeList.Add(this);
                        mParent.mUsingList.Remove(this); 
                    }
                }
                else
                {
                    Thread.Sleep(10);
                }
            }
        }
        /// <summary>
        /// Clearing mAlive ends the OnRun loop at its next check; an unpack already in progress
        /// still runs to the end.
        /// </summary>
        public virtual void Dispose()
        {
            if (mDisposed)
            { return; }
            mDisposed = true;
            mAlive = false;

            mContext = null;
        }
        public void Run(byte[] context)
        {
            mContext = context;
        }
    }
}
