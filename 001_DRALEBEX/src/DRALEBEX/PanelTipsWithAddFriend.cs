/*
 * Asks the player to accept or reject an incoming friend request. OnShow expects a PbRoleIconInfo
 * in m_params[0], shows the requester's name, keeps their uid and resets the toggle to off. Each
 * button hides the panel and sends CONFIRM_FRIEND_REQ for that uid: the left one with is_reject
 * set and the player's own name, the right one as a plain accept. Both then write or delete the
 * PanelTipsWithAddFriendTime preference according to the toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using proto;
using System;

namespace DRALEBEX
{
	public class PanelTipsWithAddFriend : BasePanel
	{
		private GameObject mBtnLeft;
		private GameObject mBtnRight;

		Toggle mToggle;
		
		private Transform mRightTopIcon;
		private Text mBtnLeftTip;
		private Text mBtnRightTip;
		private Text mContext;
		private Text mTitle;
		private Text mToggleText;

		private ulong FriendUid;

		public PanelTipsWithAddFriend()
		{
			panelType = EPanelType.Content;
			SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_TIPS_WITH_ADD_FRIEND);
		}

		public override void Init()
		{
			this.mBtnLeftTip = GetChildUIScript<Text>("Bg/Btns/BtnLeft/Text");
			this.mBtnRightTip = GetChildUIScript<Text>("Bg/Btns/BtnRight/Text");
			this.mRightTopIcon = FindChild("Bg/RightIcon");
			this.mBtnLeft = FindChildObj("Bg/Btns/BtnLeft");
			this.mBtnRight = FindChildObj("Bg/Btns/BtnRight");
			this.mContext = GetChildUIScript<Text>("Bg/Text");
			this.mTitle = GetChildUIScript<Text>("Bg/root/TopText");
			this.mToggle = FindChildObj("Bg/ToggleContent/toggle").GetComponent<Toggle>();
			this.mToggleText = GetChildUIScript<Text>("Bg/ToggleContent/Text3");
		}

		public override void OnShow()
		{
			mBtnLeftTip.SetText(393.GetStringById());
			mBtnRightTip.SetText(394.GetStringById());
			mToggleText.SetText(415.GetStringById());
			PbRoleIconInfo friendInfo = m_params[0] as PbRoleIconInfo;
			// If the entry is missing or of another type, the text and FriendUid keep their values
			// from the previous show.
			if(friendInfo != null)
			{
				mContext.SetText(414.GetStringById(friendInfo.name));
				FriendUid = friendInfo.uid;
			}
			mTitle.SetTextByUpperChar(375);
			// Reset on every show, so the preference is written only when the player ticks the
			// toggle this time.
			mToggle.isOn = false;
		}

		public override void InitEvent()
		{
			UGUIClickHandler.Get(mBtnLeft).onPointerClick += ClickLeftBtn;
			UGUIClickHandler.Get(mBtnRight).onPointerClick += ClickRightBtn;	
		}

		private bool ClickLeftBtn(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{
			UIPanelManager.HidePanelByTypeFromStack(this, true);
			UIDescInfo descInfo = obj.transform.parent.GetComponent<UIDescInfo>();

			proto.ConfirmFriendReq confirmFriend = new proto.ConfirmFriendReq();
			confirmFriend.is_reject = true;
			confirmFriend.friend_uid = FriendUid;
			confirmFriend.from_name = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerName();
			NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.CONFIRM_FRIEND_REQ, E_NetZoneCmd.CONFIRM_FRIEND_RSP, confirmFriend);
			// Checked stores the next day boundary, and unchecked deletes the key, so the
			// preference reflects only the latest choice.
			if(mToggle.isOn)
			{
				PlayerPrefs.SetInt("PanelTipsWithAddFriendTime", GetCurrentDayTimeUnix());
			}
			else
			{
				PlayerPrefs.DeleteKey("PanelTipsWithAddFriendTime");
			}
			return true;
		}

		private bool ClickRightBtn(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{
			UIPanelManager.HidePanelByTypeFromStack(this, true);
			
			proto.ConfirmFriendReq confirmFriend = new proto.ConfirmFriendReq();
			// The accept request sets only the uid; is_reject and from_name keep their defaults.
			confirmFriend.friend_uid = FriendUid;
			NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.CONFIRM_FRIEND_REQ, E_NetZoneCmd.CONFIRM_FRIEND_RSP, confirmFriend);
			if(mToggle.isOn)
			{
				PlayerPrefs.SetInt("PanelTipsWithAddFriendTime", GetCurrentDayTimeUnix());
			}
			else
			{
				PlayerPrefs.DeleteKey("PanelTipsWithAddFriendTime");
			}
			return true;
		}

		public int GetCurrentDayTimeUnix()
		{
			 // Seconds are counted from a fixed local-time epoch to now.
			 TimeSpan ts = DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(2018, 1, 1));
             long t = (long)ts.TotalSeconds;
            // Integer division floors to whole days, and adding one day gives the start of the
            // next day, e.g. t = 100000 → 1 day → 2 × 86400 = 172800. A value exactly on a
            // boundary, like 86400, also moves a full day ahead, to 172800.
            int m = (int)(((t / 86400) + 1) * 86400);
            return m;
		}

		public override void OnBack()
		{

		}

		public override int GetPanelID()
		{
			return 45;
		}
		
		public override void OnDestroy()
		{
			// Unregisters the two button handlers that InitEvent added.
			UGUIClickHandler.Get(mBtnLeft).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnRight).RemoveAllHandler(true);
		}

        public override void OnHide()
        {
        }

        public override void Update()
		{

		}

		private bool mDisposed;
        public override void Dispose()
        {
			// The flag makes a second Dispose call return at once.
			if(this.mDisposed)
			{
				return;
			}
			this.mDisposed = true;
			base.Dispose();
			UGUIClickHandler.Get(mBtnLeft).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnRight).RemoveAllHandler(true);
			this.mBtnLeft = this.mBtnLeft.TryDispose();
			this.mBtnRight = this.mBtnRight.TryDispose();
			this.mBtnLeftTip = this.mBtnLeftTip.TryDispose();
			this.mBtnRightTip = this.mBtnRightTip.TryDispose();
			this.mContext = this.mContext.TryDispose();
			this.mTitle = this.mTitle.TryDispose();
        }
	}
}
