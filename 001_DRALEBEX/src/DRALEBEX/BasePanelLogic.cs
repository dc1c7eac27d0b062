/*
 * Base for panel logic that owns a BasePanel view in mView: ShutDown only hides it, OnDestroy
 * hides, destroys and drops it, and Dispose releases it once.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
	public class BasePanelLogic:IDisposable
	{
		public BasePanel mView = null;
		public BasePanelLogic()
		{
			// Overrides of InitEvent run here, before any derived constructor body.
			InitEvent();
		}

		public virtual void Active()
		{
		}

		public virtual void InitEvent()
		{

		}

		public virtual void Update()
		{

		}
		public virtual void ShutDown(bool bOnClose = true)
		{
			if (this.mView != null)
			{
				this.mView.HidePanel(bOnClose);
			}
		}
		public virtual void OnDestroy()
		{
			if (this.mView != null)
			{
				this.mView.HidePanel(true);
				this.mView.OnDestroy();
			}

			mView = null;
		}
		bool mDisposed;
		public virtual void Dispose()
		{
			if (this.mDisposed)
			{
				return;
			}
			mDisposed = true;
			mView = mView.TryDispose();
		}
	}
}
