/*
 * Shows or hides its own GameObject and mirrors that state in IsShow. It also keeps a pending
 * timeout, and when that timeout's callback fires it hides the icon. Awake caches the UIDescInfo
 * component and the callback delegate. Hiding cancels any pending timeout, and Dispose releases
 * the cached component and timeout once.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
	public class SkillStopIconShower : MonoBehaviour, IDisposable
	{
		[HideInInspector]
		public bool IsShow = false;

		UIDescInfo descInfo = null;
		System.Action<TimeoutInfo> mOnHideStopSkillIcon = null;
		TimeoutInfo mTimeout = null;

		bool mDisposed = false;

		public virtual void Dispose()
		{
			if (mDisposed)
			{
				return;
			}
			mDisposed = true;
			descInfo = descInfo.TryDispose();
			mTimeout = mTimeout.TryDispose();
		}

		void Awake()
		{
			descInfo = transform.GetComponent<UIDescInfo>();
			mOnHideStopSkillIcon = OnHideStopSkillIcon;
		}

		/// <summary>
		/// Returns early when the active state already matches, so IsShow changes only on a real
		/// transition.
		/// </summary>
		public void ShowOrHide(bool isShow)
		{
			if (isShow)
			{
				if (gameObject.activeSelf)
				{
					return;
				}
			}
			else
			{
				if (!gameObject.activeSelf)
				{
					return;
				}
			}
			IsShow = isShow;
			gameObject.SetActive2(isShow);
		}

		void CancelTimeOut()
		{
			if (mTimeout != null)
			{
				mTimeout.Cancel();
				mTimeout = null;
			}
		}
		void OnHideStopSkillIcon(TimeoutInfo t)
		{
			mTimeout = null;
			HideStopSkillIcon();
		}

		public void HideStopSkillIcon()
		{
			IsShow = false;
			gameObject.SetActive2(false);
			CancelTimeOut();
		}

		void OnDestroy()
		{
			Dispose();
			if (mTimeout != null)
			{
				mTimeout.Cancel();
				mTimeout = null;
			}
			mOnHideStopSkillIcon = null;
		}
	}


}
