/*
 * Runs an IEnumerator<bool> in slices from GlobalLogic.gTimer's update handlers once Start
 * registers it. Dispose ends it, either early or on completion: it disposes the iterator,
 * unregisters the handler, then fires mOnBeforeDisposeHandler once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX {
    // 模仿Coroutine的分步执行机制：在框架的update点推动迭代器，
    // 每次更新最多执行mMaxTime秒，超时则留到下一次更新继续
    public class XCorountine : IDisposable
    {
        private bool mDisposed = false;
        private Func<float, bool> mOnUpdate = null;
        private IEnumerator<bool> mEnumerator = null;
        public float mMaxTime = 0.3f;

        public Action mOnBeforeDisposeHandler = null;

        public XCorountine(IEnumerator<bool> iter) {
            // The delegate is stored once so that Start and Dispose pass the same object to add
            // and remove.
            mOnUpdate = OnUpdate;
            mEnumerator = iter;
        }

        public void Dispose()
        {
            if (!mDisposed)
            {
                if(mEnumerator != null)
                {
                    mEnumerator.Dispose();
                    mEnumerator = null;
                }

                GlobalLogic.gTimer.RemoveUpdateHandler(mOnUpdate);
                // mDisposed is set before the handler runs, so a Dispose call from inside the
                // handler returns at once.
                mDisposed = true;
                if (mOnBeforeDisposeHandler != null)
                {
                    mOnBeforeDisposeHandler();
                    mOnBeforeDisposeHandler = null;
                }
            }
        }

        public void Start() 
        {
            GlobalLogic.gTimer.AddUpdateHandler(mOnUpdate);
        }

        bool OnUpdate(float t)
        {
            if (mDisposed) 
            {
                return false;
            }

            if (mEnumerator == null)
            {
                return false;
            }            

            var start_ = DateTime.Now;
            while (true)
            {
                // 迭代结束或收到假则结束协程，超时则等下一次更新继续
                if (!mEnumerator.MoveNext() || !mEnumerator.Current)
                {
                    Dispose();
                    return false;
                }

                var delta_ = DateTime.Now - start_;                    
                // At least one step runs per update even when mMaxTime is 0; with 0.3 the loop
                // keeps stepping until 0.3 s of wall time, measured by DateTime.Now, have passed.
                if (delta_.TotalSeconds >= mMaxTime)
                {
                    break;
                }
            }

            return false;
        }
    }
}
