/*
 * Runs a callback on a repeating timer, then runs an optional time-over callback, all hosted on
 * the tool's own GameObject. Make creates that host. SetCallback and SetTimeOver store the
 * actions, and Go starts Unity's InvokeRepeating. The final tick disposes the tool, which destroys
 * its GameObject.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class ContinuesExecuteTool : MonoBehaviour, IDisposable
    {
        private bool mDisposed;
        private GameObject mParent;
        private int mCount;
        private bool mStarted;
        private Action mFnCall;
        private Action mFnTimeOver;

        public static ContinuesExecuteTool Make()
        {
            var obj = new GameObject("ContinuesRequestTool");
            return obj.AddComponent<ContinuesExecuteTool>();
        }

        private void Awake()
        {
            // Remembers the host object so Dispose can destroy it; for a tool built by Make this
            // is the dedicated GameObject.
            mParent = gameObject;
        }

        public virtual void Dispose()
        {
            // Dispose runs only once. Clearing the callbacks and destroying the host ends any
            // further OnCall ticks.
            if (!mDisposed) { mDisposed = true; }
            else { return; }

            mFnCall = null;
            mFnTimeOver = null;

            if (null != mParent)
            {
                Destroy(mParent);
                mParent = null;
            }
        }

        /// <summary>
        /// 执行该方法开始回调, repeatCount为重复次数, step为间隔(秒数).
        /// </summary>
        public ContinuesExecuteTool Go(float step = 3.0f, int repeatCount = 5)
        {
            // Only the first Go call starts the timer; later calls return at once and leave the
            // count and interval unchanged.
            if (!mStarted) { mStarted = true; }
            else { return this; }
            
            mCount = repeatCount;
            // OnCall is looked up by name, so renaming that method stops the timer. With delay 0,
            // Go(3, 5) ticks at 0, 3, 6, 9 and 12 seconds.
            InvokeRepeating("OnCall", 0, step);

            return this;
        }

        private void OnCall()
        {
            if (null != mFnCall) { mFnCall(); }

            // The count is checked only after the callback runs, so a repeatCount of zero or less
            // still gives one callback, then time-over and disposal.
            mCount--;
            if (mCount <= 0)
            {
                if (null != mFnTimeOver)
                {
                    mFnTimeOver();
                }

                Dispose();
            }
        }
        
        /// <summary>
        /// 设置请求回调.
        /// </summary>
        public ContinuesExecuteTool SetCallback(Action fn)
        {
            mFnCall = fn;
            return this;
        }

        /// <summary>
        /// 设置超时回调.
        /// </summary>
        public ContinuesExecuteTool SetTimeOver(Action fn)
        {
            mFnTimeOver = fn;
            return this;
        }
    }
}
