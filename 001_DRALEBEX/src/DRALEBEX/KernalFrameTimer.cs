/*
 * Acts as a timer and update hub driven by a kernel timer. Each OnUpdate first applies queued
 * timeout additions and removals. It then advances every live timeout by the elapsed time, fires
 * the ones that are due, and finally updates its child items. Because both additions and removals
 * are queued, callbacks that set or cancel timeouts do not change mMap while it is being iterated.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KernalFrameTimer : IUpdateItemKernal, ITimerContext
    {
		public class TimeoutInfo : ITimeoutInfo
		{
			public void SetID(int id) { ID = id; }
			public int ID;
			object ITimeoutInfo.Context { get { return mContext; } }
			public object mContext;
			public double mElapsedTime;
			public double mTotalTime;
			public Action<ITimerContext> mCallback;
			public void Reset()
			{
				mContext = null;
				mElapsedTime = 0;
				mTotalTime = 0;
				mCallback = null;
				ID = 0;
			}
		}


		private List<IUpdateItemKernal> mList = new List<IUpdateItemKernal>();
		private XListOperation<IUpdateItemKernal> mEdit = new XListOperation<IUpdateItemKernal>();


		private List<int> mRemovedTimeouts = new List<int>();
		private List<TimeoutInfo> mAddTimeouts = new List<TimeoutInfo>();
		private XDictionary<int, TimeoutInfo> mMap = new XDictionary<int, TimeoutInfo>();
		private int mOrder = 1;
		private List<TimeoutInfo> mPool = new List<TimeoutInfo>();

		/// <summary>
		/// The default constructor attaches to the shared KTimer, while the other constructor lets
		/// the caller choose the driver.
		/// </summary>
		public KernalFrameTimer()
		{
			KernalCache.Instance.KTimer.Add(this);
		}

		public KernalFrameTimer(KernalTimer driver)
		{
			driver.Add(this);
		}



		ITimeoutInfo ITimerContext.GetTimerInfo(int id)
		{
			TimeoutInfo tinfo = null;
			if (mMap.TryGetValue(id, out tinfo))
			{
				return tinfo;
			}
			return null;
		}

		public void Add(IUpdateItemKernal it) { mEdit.Add(it); }
		public void Remove(IUpdateItemKernal it) { mEdit.Remove(it); }

		bool IUpdateItemKernal.OnUpdate(double t)
		{
			if (mAddTimeouts.Count > 0)
			{
				for (int i = 0, icnt = mAddTimeouts.Count; i < icnt; i++)
				{
					TimeoutInfo addTi = mAddTimeouts[i];
					mMap.Add(addTi.ID, addTi);
				}
				mAddTimeouts.Clear();
			}

			if (mRemovedTimeouts.Count > 0)
			{
				for (int i = 0, icnt = mRemovedTimeouts.Count; i < icnt; i++)
				{
					int removeID = mRemovedTimeouts[i];
					TimeoutInfo rtinfo = null;
					if (mMap.TryGetValue(removeID, out rtinfo))
					{
						Put(rtinfo);
						mMap.Remove(removeID);
					}
				}
				mRemovedTimeouts.Clear();
			}

			var ls = mMap.GetList();


			for (int i = 0, icnt = ls.Count; i < icnt; i++)
			{
				TimeoutInfo ti = ls[i].Value;
				ti.mElapsedTime += t;
				// Time adds up on each call. With mTotalTime 1.0 and ticks of 0.4, elapsed goes
				// 0.4, 0.8, 1.2, and the callback fires on the third tick.
				if (ti.mElapsedTime >= ti.mTotalTime)
				{
					ti.mCallback(this);
					// Removal is only queued here, but it is applied at the start of the next
					// OnUpdate before any ticking, so each timeout fires once.
					RemoveTimeout(ti.ID);
				}
			}



			// Child edits are flushed both before and after the child loop, so adds or removes
			// made during an update take effect by the next pass.
			if (mEdit.Dirty) { mEdit.Flush(mList); }
			for (int i = 0, icnt = mList.Count; i < icnt; i++)
			{
				mList[i].OnUpdate(t);
			}
			if (mEdit.Dirty) { mEdit.Flush(mList); }
			return false;
		}

		private int SetTimeout<T>(Action<ITimerContext> fn, double t, T data = null) where T : class
		{
			TimeoutInfo mti = Get();
			mti.mCallback = fn;
			mti.mContext = data;
			mti.mElapsedTime = 0;
			mti.mTotalTime = t;
			mAddTimeouts.Add(mti);
			return mti.ID;
		}

		public void RemoveTimeout(int id)
		{
			mRemovedTimeouts.Add(id);
		}

		private TimeoutInfo Get()
		{
			TimeoutInfo tif = null;
			int cnt = mPool.Count;
			if (cnt == 0)
			{
				tif = new TimeoutInfo();
			}
			else
			{
				tif = mPool[cnt - 1];
				mPool.RemoveAt(cnt - 1);
			}
			// IDs come from a counter that starts at 1 and only grows. A reused pooled object
			// therefore gets a new ID, and a stale ID no longer finds it in mMap.
			tif.SetID(mOrder);
			mOrder++;
			return tif;
		}

		private void Put(TimeoutInfo ti)
		{
			ti.Reset();
			mPool.Add(ti);
		}
	}
}
