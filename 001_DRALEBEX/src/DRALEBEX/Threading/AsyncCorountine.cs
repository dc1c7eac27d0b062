/*
 * Runs an IEnumerator on its own thread, calling MoveNext about every 10 ms until it returns
 * false, throws, or Dispose is called. Afterwards the optional finish callback runs once on that
 * thread. All state shared with callers is read and written under a lock on the instance.
 */
using System;
using System.Collections;
using System.Threading;

namespace DRALEBEX.Threading
{
    /// <summary>
    /// 异步协程
    /// </summary>
    public sealed class AsyncCorountine : IDisposable
    {
        bool mDisposed = false;
        IEnumerator mIter;

        //结束回调
        Action mFinishCallback;

        //是否已经完成
        bool mFinished;
        /// <summary>
        /// The worker thread starts before the constructor returns, so MoveNext may already be
        /// running when the caller gets the object.
        /// </summary>
        public AsyncCorountine(IEnumerator en,Action fnCallback = null)
        {
            this.mIter = en;
            this.mFinished = false;
            this.mFinishCallback = fnCallback;
            System.Threading.Thread thd = new Thread(this.OnRun);
            thd.Priority = ThreadPriority.AboveNormal;
            thd.Start();
        }

        /// <summary>
        /// Takes effect at the worker's next loop check; a MoveNext already in progress completes.
        /// Because the callback is cleared, a disposed coroutine never runs it.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (!this.mDisposed)
                    this.mDisposed = true;
                else
                    return;
                this.mFinished = true;
                this.mFinishCallback = null;
            }
        }

        void OnRun()
        {
            while (true)
            {
                lock (this)
                {
                    //已经结束
                    if (this.mFinished)
                        break;
                }

                bool hasNext;
                try
                {
                    // An exception from the enumerator ends the run just like normal completion
                    // and is not passed on.
                    hasNext = this.mIter.MoveNext();
                }
                catch (Exception)
                {
                    hasNext = false;
                }
                if (hasNext)//如果未结束
                {
                    Thread.Sleep(10);
                }
                else//已结束
                {
                    lock (this)
                    {
                        this.mFinished = true;
                        break;
                    }
                }
            }

            // The callback runs while the lock is held, so IsFinisehd or Dispose called from
            // another thread waits until it returns.
            lock (this)
            {
                this.mIter = null;
                if (null != this.mFinishCallback)
                {
                    this.mFinishCallback();
                    this.mFinishCallback = null;
                }
            }
        }

        public bool IsFinisehd
        {
            get
            {
                lock (this)
                {
                    return this.mFinished;
                }
            }
        }
    }
}
