using System;
using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// One row of a UGUIScrollPanelV: its view and the index of the data it shows. A subclass
	/// makes its rows in Creat (from its own pool), fills them in SetData and returns them to the
	/// pool in Reset.
	/// </summary>
	public class BaseScrollItem : IScrollItem, IDisposable
	{
		protected GameObject mView;
		public bool mInPool = true;
		private bool mDisposed;

		public GameObject View
		{
			get { return mView; }
		}

		public int DataIndex { get; set; }

		public virtual BaseScrollItem Creat()
		{
			return this;
		}

		public virtual void SetData(object data)
		{
		}

		public virtual void Reset()
		{
			if (mView != null)
			{
				mView.SetActive2(false);
			}
		}

		/// <summary>
		/// Gives the row back: it returns to its pool once.
		/// </summary>
		public virtual void Release()
		{
			if (mInPool)
			{
				return;
			}
			mInPool = true;
			Reset();
		}

		public virtual void Dispose()
		{
			if (mDisposed)
			{
				return;
			}
			mDisposed = true;
			if (mView != null)
			{
				UnityEngine.Object.Destroy(mView);
			}
			mView = null;
		}
	}
}
