/*
 * Nearby-players sub-page of the friends screen with a refresh button on a ten-second cooldown.
 * Showing the page fills a multi-item component with five entries and registers a per-frame timer
 * handler. A refresh click locks the button, and the timer handler adds up elapsed time until ten
 * seconds pass and unlocks it. Dispose unregisters that handler.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
	using proto;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;

	public class PanelFriendsNearby : BasePanelSubPageView
	{
		private GameObject mBtnFlush;
		private GameObject mPanelOperator;
		private MultplyItem mMultplyItem;
		
		public PanelFriendsNearby(GameObject tran)
		{
			this.RootObj = tran;
			Init();
		}

		#region data note
		/// <summary>
		/// One entry in the local list: a player id and that player's distance.
		/// </summary>
		class DataNote
		{
			public int uid;
			public float distance;
		}	
		
		/// <summary>
		/// Filled by Init with five entries that all carry the local player's uid and a distance of
		/// 1000.
		/// </summary>
		private List<DataNote> mListData = new List<DataNote>();
		
		#endregion

		/// <summary>
		/// Guards Dispose so base disposal and timer removal happen only once.
		/// </summary>
		private bool mDisposed;
		public override void Dispose()
		{
			if(mDisposed)
			{
				return;
			}
			mDisposed = true;
			
			base.Dispose();
			mBtnFlush = mBtnFlush.TryDispose();
			mPanelOperator = mPanelOperator.TryDispose();
			mMultplyItem = mMultplyItem.TryDispose();
			
			// Unregisters the cooldown handler so the global timer no longer calls into a disposed
			// page.
			SetUpdate_UpdateTime(false);
		}

		public override void Init()
		{
			mBtnFlush = RootObj.FindChildObj("BtnUpdate");
			mPanelOperator = RootObj.FindChildObj("OperatPanel");
			mMultplyItem = RootObj.GetComponent<MultplyItem>();
			InitEvent();


			// Always five entries, matching the five items created in ShowNeabyPlayer.
			for (int i = 0; i < 5; i++)
			{
				DataNote note = new DataNote();
				note.uid = (int)GameConfig.uid;
				note.distance = 1000.0f;
				
				mListData.Add(note);
			}
		}

		public override void InitEvent()
		{
			UGUIClickHandler.Get(mBtnFlush).onPointerClick += this.FlushData;
		}

		private bool mBtnFlushActive = true;
		/// <summary>
		/// While the button is locked, a click shows the tip for string id 6002 and returns false.
		/// Otherwise it locks the button and resets the cooldown clock to zero.
		/// </summary>
		private bool FlushData(UnityEngine.GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{
			if (!mBtnFlushActive)
			{
				UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(6002));
				return false;
			}

			mBtnFlushActive = false;
			mTimeHelper = 0f;
			

			return true;
		}

		public override void OnShow()
		{
			base.OnShow();
			ShowNeabyPlayer();
			// Registration is guarded, so showing the page again does not add a second handler.
			SetUpdate_UpdateTime(true);
		}

		private Func<float, bool> mUpdateTime;
		/// <summary>
		/// The stored delegate doubles as a registered flag: it is set only while the handler is on
		/// the global timer, so repeated adds or removes do nothing.
		/// </summary>
		private void SetUpdate_UpdateTime(bool add)
		{
			if(add)
			{
				if(null == mUpdateTime)
				{
					mUpdateTime = UpdateTime;
					GlobalLogic.gTimer.AddUpdateHandler(mUpdateTime);
				}
			}
			else
			{
				if(null != mUpdateTime)
				{
					GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateTime);
					mUpdateTime = null;
				}
			}
		}
		
		/// <summary>
		/// Seconds elapsed since the refresh button was locked; UpdateTime reads it only while the
		/// button is locked.
		/// </summary>
		private float mTimeHelper;
		private void ShowNeabyPlayer()
		{
			if(null != mMultplyItem)
			{
				// Asks the component for five items and calls InitPlayerItem for each, passing its
				// transform and index.
				mMultplyItem.SetAndExeOnInit(5, InitPlayerItem);
			}
		}

		private void InitPlayerItem(Transform trans, int index)
		{}

		public override void OnHide()
		{
			base.OnHide();
        }

		public override void OnDestroy()
		{
			UGUIClickHandler.Get(mBtnFlush).RemoveAllHandler(true);
        }
		
		public override void UpdateRedPointer()
		{}

		/// <summary>
		/// Called by the global timer with the frame's delta time. At 0.02 s per frame the button
		/// unlocks after 500 ticks, when the sum reaches 10.0. It returns false on every tick.
		/// </summary>
		private bool UpdateTime(float t)
		{
			if (!mBtnFlushActive)
			{
				mTimeHelper += t;
				if (mTimeHelper >= 10.0f)
				{
					mTimeHelper = 0;
					mBtnFlushActive = true;
				}
			}
			
			return false;
		}
		
		public override void Update()
		{
			base.Update();
		}
	}
}
