/*
 * Drives an IVMWorker from Unity's update loop. Run creates a GameObject with a UnityDriver
 * component that calls OnTick every deltaTime seconds via InvokeRepeating, and OnTick forwards to
 * the worker's Tick whenever the worker is not paused. Dispose runs once: it detaches the handler,
 * destroys the driver object and disposes the worker.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    //UI线程 减轻底层定时器的压力
    public class VMMarshalling : IDisposable
    {
        private int mWorkerMode = 1; // E_WorkerMode

        private bool mDisposed = false; // 是否已被释放的状态

        private IVMWorker mWorker = null; // 真正的工作

        private UnityDriver mDriver = null;

        private VMMarshalling()
        {
        }

        //在惰性线程里循环执行工作
        public static VMMarshalling Run(IVMWorker worker, int _E_WorkerMode = E_WorkerMode.SYANC, float deltaTime = 0.01f)
        {
            VMMarshalling _object = new VMMarshalling();
            _object.mWorker = worker;

            GameObject go = new GameObject("UnityDriver");
            _object.mDriver = go.AddComponent<UnityDriver>();
            _object.mDriver.SetHandler(_object.OnTick);
            // The first call comes at once (delay 0), then every deltaTime seconds, 0.01 by
            // default, on Unity's main thread.
            _object.mDriver.SetRepeating(deltaTime);
            return _object;
        }

        private void OnTick()
        {
            if (this.mWorker != null && !this.mWorker.IsPaused)
            {
                this.mWorker.Tick();
            }
        }

        #region IDisposable Members

        //dispose interface 清理时调用
        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }

            // Destroy only takes effect at the end of the frame. Clearing the handler first stops
            // a repeat still due this frame from ticking a worker that is about to be disposed.
            if (null != this.mDriver)
            {
                // 先重置 回调
                this.mDriver.SetHandler(null);
                // 再摧毁 组件
                UnityEngine.GameObject.Destroy(this.mDriver.gameObject);
                this.mDriver = null;
            }
            if (this.mWorker != null)
            {
                this.mWorker.Dispose();
                this.mWorker = null;
            }
        }
        #endregion

        internal class UnityDriver : MonoBehaviour
        {
            private bool mInited = false;
            private Action mHandler;

            //t 时间单位是秒
            internal void SetRepeating(float t)
            {
                // The flag makes a second call a no-op instead of starting another repeating
                // invoke on the same component.
                if (!mInited)
                {
                    mInited = true;
                }
                else
                {
                    return;
                }
                InvokeRepeating("OnRepeating", 0f, t);
            }
            private void OnRepeating()
            {
                if (mHandler != null)
                    mHandler();
            }

            internal void SetHandler(Action handler)
            {
                mHandler = handler;
            }
        }
    }
}
