/*
 * Implements IVMWorker with two command queues and a pause flag. IsPaused reports mPaused, which
 * VMMarshalling's OnTick checks before each Tick.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DRALEBEX
{
    public class VMWorker : IVMWorker, IDisposable
    {
        private Queue<IVMCmd> mCmdQueueAlter = null;
        private Queue<IVMCmd> mCmdQueueStatus = null;
        private bool mPaused = false;

        // ========== IPausable ==========
		bool IVMWorker.IsPaused
		{
			get
			{
				return mPaused;
			}
		}

        bool mDisposed = false;

        // ========== IDisposable ==========
		void IDisposable.Dispose()
		{
			// This is an explicit interface implementation, so Dispose can only be reached through
			// an IDisposable-typed reference. The flag makes later calls return at once.
			if(!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }

            // 必须手动置空
            if (this.mCmdQueueAlter != null)
            {
                // Each queue is null-checked, since Dispose may find it unset.
                this.mCmdQueueAlter.Clear();
                this.mCmdQueueAlter = null;
            }

            if (this.mCmdQueueStatus != null)
            {
                this.mCmdQueueStatus.Clear();
                this.mCmdQueueStatus = null;
            }
		}

        void IVMWorker.Pause()
        {
           
        }

		void IVMWorker.Resume()
		{
		}

        // ========== Self Impl ==========
		public VMWorker()
		{
			
		}

		void IVMWorker.StartWorker()
		{
		}

        //tick方式处理消息
		void IVMWorker.Tick()
		{
		}

        public void PushCmd(IVMCmd cmd)
        {
        }
    }
}
