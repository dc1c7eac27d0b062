/*
 * Runs the kernel loop on its own high-priority background thread, which starts only when
 * StartThread is called. Each pass calls every update handler with the seconds since the previous
 * pass, then steps the coroutines, dropping any whose Update returns true. It then sleeps for
 * whatever is left of VMConfig.KernalSleepInterval. Adds and removes go through edit lists that
 * are flushed during the pass. The loop ends on Dispose or when KernalThreadAlive turns false; an
 * exception is logged and reported, and after the loop exits KVFacade.ShutDown is called.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using proto;
using ProtoBuf;
using Debug = UnityEngine.Debug;


namespace DRALEBEX
{
	public sealed class KernalTimer : IDisposable
	{
		private List<IUpdateItemKernal> mVecHandlers = new List<IUpdateItemKernal>();
		private XListOperation<IUpdateItemKernal> mCache = new XListOperation<IUpdateItemKernal>();

        private List<KernalCorountine> mVecCor = new List<KernalCorountine>();
        private XListOperation<KernalCorountine> mCacheCor = new XListOperation<KernalCorountine>();

        private DateTime mLastTime;
		private bool mDisposed;

		private Thread thread;

		public KernalTimer()
		{
			mLastTime = DateTime.Now;
			thread = new Thread(new ThreadStart(OnRun));
			thread.IsBackground = true;
			thread.Priority = ThreadPriority.Highest;
		}

		private void OnRun()
		{
			try
			{
				while (mDisposed == false)
				{
					if (VMConfig.KernalThreadAlive == false)
					{
						break;
					}
					int interval = VMConfig.KernalSleepInterval;
					// While paused, handlers are not called and mLastTime is not moved, so the
					// first pass after a pause reports the whole paused span as elapsed time.
					if (VMConfig.KernalThreadPause)
					{
						Thread.Sleep(interval);
						continue;
					}
					DateTime ct = DateTime.Now;
					var ts = ct - mLastTime;
					double ds = ts.TotalSeconds;

					// Returning here leaves OnRun directly, so KVFacade.ShutDown below is not
					// reached.
					if (mVecHandlers == null) { return; }
					if (mCache == null) { return; }

					if (mCache.Dirty) { mCache.Flush(mVecHandlers); }
					for (int i = 0, icnt = mVecHandlers.Count; i < icnt; i++)
					{
						mVecHandlers[i].OnUpdate(ds);
					}

                    if (mCache != null && mCacheCor.Dirty)
					{
                        mCacheCor.Flush(mVecCor);
					}

                    // Walking backwards lets RemoveAt drop a finished coroutine without skipping
                    // the next one.
                    for (int i = mVecCor.Count - 1; i >= 0; i--)
                    {
                        if (mVecCor[i].Update())
                        {
                            mVecCor.RemoveAt(i);
                        }
                    }

					DateTime ut = DateTime.Now;
					ts = ut - ct;
					int tms = (int)ts.TotalMilliseconds;

					// Work time is subtracted from the interval. With 33 ms and a 10 ms pass, the
					// thread sleeps 23 ms; with a pass longer than the interval, it does not sleep
					// at all.
					interval = interval - tms;
					// mLastTime takes the start time of this pass, so the next delta covers both
					// this pass's work and its sleep.
					mLastTime = ct;
					if (interval > 0){ Thread.Sleep(interval); }
				}
			}
			catch (ThreadAbortException) { }
			catch (Exception ex)
			{
				VMConfig.KernalError = VersionInfo.ChannelInfo+"_"+ FrameInfo.CurFrame.ToString()+" _"+ VMConfig.mUniGameID + "\n" + ex.ToString();
				Logger.LogServerError(VMConfig.KernalError);
                if ( GameMarker.Instance != null)
                {
					GameMarker.Instance.AddLogicErrorInfo(VMConfig.KernalError);
                }
                // The error is sent to the match server, and a crash-and-finish view command is
                // dispatched, only when both network managers report OK.
                if (NetworkManager.Instance.NetworkOK && NetworkManagerMatch.Instance.NetworkOK)
                {
                    if (GameMarker.Instance != null)
                    {
						GameMarker.Instance.AddLogicErrorInfo("NetworkManager = ok NetworkManagerMatch ok");
                    }

					GameErrorReport netErr = new GameErrorReport();
					netErr.msg = VMConfig.KernalError;
					NetworkManagerMatch.Instance.SendCmd(E_NetMatchCmd.GAME_ERROR,netErr);

					var evt = KernalCache.Instance.EventPipeToView;
					evt.AddCmd(ViewCmd.CrushAndFinish, null);
					evt.DispatchAllCmd();

				}
			}


			//在Kernal线程关闭之后，发出KVFacade的终结消息。
			try
			{
				KVFacade.ShutDown();
			}
            catch (System.Exception)
            {
            }
		}

		public void Dispose()
		{
			if (mDisposed)
			{
				return;
			}
			// Setting mDisposed ends the loop at its next check; the thread is not joined or
			// aborted here.
			mDisposed = true;
			if (thread != null)
			{
				thread = null;
			}
		}

        public void Add(KernalCorountine it)
        {
            if (mCacheCor != null)
            {
                mCacheCor.Add(it);
            }
        }

        public void Remove(KernalCorountine it)
        {
            if (mCacheCor != null)
            {
                mCacheCor.Remove(it);
            }
        }







        public void Add(IUpdateItemKernal fn)
        {
            if (mCache != null)
            {
                mCache.Add(fn);
            }
        }

        public void Remove(IUpdateItemKernal fn)
        {
            if (mCache != null)
            {
                mCache.Remove(fn);
            }
        }

        public void StartThread()
        {
            if (thread != null)
            {
                thread.Start();
            }
        }
	}
}
