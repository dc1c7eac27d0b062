/*
 * Holds logic update items and calls OnUpdate on each of them per call, after Flush applies
 * pending adds and removes; null entries are skipped. After Dispose, Add and Remove do nothing,
 * and OnUpdate returns true without running any items.
 */
using System.Collections.Generic;
using System;

namespace DRALEBEX
{
	public sealed class KernalUpdateManager:IUpdateItemLogic,IDisposable
	{
		private bool mDisposed;
		private bool mAdded;
		private XFragmentList<IUpdateItemLogic> mIter = new XFragmentList<IUpdateItemLogic>();
		public void Dispose()
		{
			if (mDisposed == false) { mDisposed = true; }
			else { return; }
			mIter = mIter.TryDispose();
		}

		public void Add(IUpdateItemLogic item)
		{
			if (mDisposed) { return; }
			mIter.Add(item);
		}

		public void Remove(IUpdateItemLogic item)
		{
			if (mDisposed) { return; }
			mIter.Remove(item);
		}

		public bool OnUpdate()
		{
			if (mDisposed) { return true; }
			mIter.Flush();
			for (int i = 0; i < mIter.Count; i++)
			{
				IUpdateItemLogic p = mIter[i];
				if (p == null)
				{
                    continue;
				}

				p.OnUpdate();
			}
			return false;
		}
	}
}
