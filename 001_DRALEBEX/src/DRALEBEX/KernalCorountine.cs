/*
 * Runs an IEnumerator as a time-sliced coroutine. Each constructor registers the instance with a
 * timer. Each Update call advances the iterator in a loop until it ends or about 10 ms have
 * passed, and fires the optional completion callback once at the end.
 */
using System;
using System.Collections;

namespace DRALEBEX
{
    public class KernalCorountine : IDisposable
    {
        private bool mDisposed;
        private IEnumerator mIter;
        private Action mCallback;

        public KernalCorountine(IEnumerator iter, Action callback = null)
        {
            mCallback = callback;
            mIter = iter;

            KernalCache.Instance.KTimer.Add(this);
        }

        // 构造函数
        public KernalCorountine(KernalTimer timer, IEnumerator iter, Action callback = null)
        {
            mCallback = callback;
            mIter = iter;

            // 加入计时器管理
            timer.Add(this);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
                return;

            mDisposed = true;
            mIter = null;
            mCallback = null;
        }

        /// <summary>
        /// 更新
        /// 
        /// 在这里面执行迭代器中的函数，直到返回false。
        /// </summary>
        /// <returns></returns>
        public bool Update()
        {
            // Budget start. The time check sits after MoveNext, so every call on a live iterator
            // advances at least one step, even if that step alone exceeds 10 ms.
            var begin = DateTime.Now;
            while (true)
            {
                if (mDisposed)
                    return true;

                if (mIter == null)
                    return true;

                // End of the iterator. The callback is cleared after it runs, so later calls
                // return true without invoking it again.
                if (!mIter.MoveNext())
                {
                    if (mCallback != null)
                    {
                        mCallback();
                        mCallback = null;
                    }
                    return true;
                }

                // 防止这个协程占用太多时间
                if ((DateTime.Now-begin).TotalMilliseconds >= 10)
                {
                    return false;
                }
            }
        }
    }
}
