/*
 * Tracks whether an entity counts as firing, from two sources: UI owners, which stay registered
 * until removed, and action owners, each paired with a countdown that Tick advances by
 * GameConfig.FTime. Firing is true while either set is non-empty, and FiringUI looks only at the
 * UI set. Action pairs are taken from a shared pool and go back to it, so each pair removed from
 * mActionList should be released once. Dispose tears the tracker down and also disposes any owner
 * that implements IDisposable.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
	public class KFireStateStatus: IDisposable
	{
		/// <summary>
		/// Links an action owner to its elapsed and total time; instances are pooled and reused, so
		/// Get clears the fields left over from the previous use.
		/// </summary>
		public class Pair: IDisposable
		{
			public object mOwner;

			public LFixed mElasedTime;

			public LFixed mTotalTime;

			private bool mInPool;

			private bool mDisposed;

			public Pair()
			{
			}

			private void Reset()
			{
				mOwner = null;
				mInPool = false;
				mElasedTime = LFixed.zero;
				mTotalTime = LFixed.zero;
			}

			public static Pair Get()
			{
				Pair pair = KernalCache.Instance.PoolManager.FireStateStatus_Pair_Pool.Get();
				pair.mInPool = false;
				pair.Reset();
				return pair;
			}

			public void Release()
			{
				// mInPool keeps the same instance from being put into the pool twice if Release is
				// called again before the next Get.
				if (!mInPool)
				{
					KernalCache.Instance.PoolManager.FireStateStatus_Pair_Pool.Put(this);
					mInPool = true;
				}
			}

			public bool Tick()
			{
				mElasedTime += GameConfig.FTime;
				// Expires once elapsed reaches total; a total of zero expires on the first tick,
				// and a total worth three FTime steps returns true on the third call.
				if (mElasedTime >= mTotalTime)
				{
					return true;
				}
				return false;
			}

			public void Dispose()
			{
				if (!mDisposed)
				{
					mDisposed = true;
					if (mOwner != null)
					{
						IDisposable disposable = mOwner as IDisposable;
						if (disposable != null)
						{
							disposable.Dispose();
						}
						mOwner = null;
					}
				}
			}
		}

		private bool mDisposed;

		private List<Pair> tmpList = new List<Pair>();

		private List<Pair> mActionList = new List<Pair>();

		private List<object> mUITarget = new List<object>(8);

		private List<int> tmpList2 = new List<int>();

		public KFireStateStatus()
		{
		}

		public void Tick()
		{
			// Expired pairs are collected first and removed afterwards, so mActionList is not
			// changed while it is being iterated.
			tmpList.Clear();
			for (int i = 0, c = mActionList.Count; i < c; i++)
			{
				Pair pair = mActionList[i];
				if (pair.Tick())
				{
					tmpList.Add(pair);
				}
			}
			for (int i = 0, c = tmpList.Count; i < c; i++)
			{
				Pair pair = tmpList[i];
				mActionList.Remove(pair);
				pair.Release();
			}
			tmpList.Clear();
		}

		public bool Firing
		{
			get
			{
				if (mUITarget.Count > 0)
				{
					return true;
				}
				if (mActionList.Count > 0)
				{
					return true;
				}
				return false;
			}
		}

		public bool FiringUI
		{
			get
			{
				if (mUITarget.Count > 0)
				{
					return true;
				}
				return false;
			}
		}

		public string DebugInfo()
		{
			string r = string.Empty;
			r = "UI:" + mUITarget.Count + " Act:" + mActionList.Count;
			return r;
		}

		public void SetFiringUITrue<T>(T obj) where T: class
		{
			// Each object is registered at most once; a repeat call is ignored.
			if (mUITarget.Count > 0)
			{
				for (int i = mUITarget.Count - 1; i >= 0; i--)
				{
					if (mUITarget[i] == (object)obj)
					{
						return;
					}
				}
			}
			mUITarget.Add(obj);
		}

		public void SetFiringActionTrue<T>(T obj, LFixed during) where T: class
		{
			// An owner already present gets its countdown restarted with the new duration instead
			// of getting a second pair.
			for (int i = 0, c = mActionList.Count; i < c; i++)
			{
				Pair pair = mActionList[i];
				if (pair.mOwner == (object)obj)
				{
					pair.mElasedTime = LFixed.zero;
					pair.mTotalTime = during;
					return;
				}
			}
			Pair newPair = Pair.Get();
			newPair.mOwner = obj;
			newPair.mTotalTime = during;
			mActionList.Add(newPair);
		}

		public void SetFiringActionFalse<T>(T obj) where T: class
		{
			Pair p = null;
			int index = 0;
			for (int i = 0, c = mActionList.Count; i < c; i++)
			{
				Pair pair = mActionList[i];
				if (pair.mOwner == (object)obj)
				{
					p = pair;
					break;
				}
				index++;
			}
			if (p != null)
			{
				p.Release();
				mActionList.RemoveAt(index);
			}
		}

		public void SetFiringFalseWhenForeceStop()
		{
			// Returns every action pair to the pool before clearing; ForeceStopFiring below clears
			// the same lists without releasing the pairs.
			for (int i = 0, c = mActionList.Count; i < c; i++)
			{
				Pair pair = mActionList[i];
				pair.Release();
			}
			mActionList.Clear();
			mUITarget.Clear();
		}

		public void SetFiringUIFalse<T>(T obj) where T: class
		{
			bool find = false;
			if (mUITarget.Count > 0)
			{
				// Indices are gathered from the back, so removing them in that order deletes
				// higher positions first and leaves the remaining stored indices valid.
				for (int i = mUITarget.Count - 1; i >= 0; i--)
				{
					object o = mUITarget[i];
					if (o == (object)obj)
					{
						if (!find)
						{
							tmpList2.Clear();
						}
						find = true;
						tmpList2.Add(i);
					}
				}
				if (find)
				{
					for (int i = 0, c = tmpList2.Count; i < c; i++)
					{
						int index = tmpList2[i];
						mUITarget.RemoveAt(index);
					}
				}
			}
		}

		public void ForeceStopFiring()
		{
			mActionList.Clear();
			mUITarget.Clear();
		}

		public void Dispose()
		{
			if (!mDisposed)
			{
				mDisposed = true;
				if (tmpList != null)
				{
					for (int i = 0, c = tmpList.Count; i < c; i++)
					{
						tmpList[i].Dispose();
					}
					tmpList.Clear();
					tmpList = null;
				}
				if (mActionList != null)
				{
					for (int i = 0, c = mActionList.Count; i < c; i++)
					{
						mActionList[i].Dispose();
					}
					mActionList.Clear();
					mActionList = null;
				}
				if (mUITarget != null)
				{
					for (int i = 0, c = mUITarget.Count; i < c; i++)
					{
						IDisposable d = mUITarget[i] as IDisposable;
						if (d != null)
						{
							d.Dispose();
						}
					}
					mUITarget.Clear();
					mUITarget = null;
				}
				tmpList2 = null;
			}
		}
	}
}
