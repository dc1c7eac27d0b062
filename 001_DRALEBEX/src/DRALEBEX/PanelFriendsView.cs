/*
 * Top-level friends panel: a column of tab buttons, each paired with a sub-page view, plus a
 * periodic social-info request while the panel is open. Init pairs the friends, find-friend and
 * platform-friend buttons with their sub-pages and button-state controllers in two dictionaries
 * keyed by button object. Every tab click goes through OnClickBtn, which hides the current page,
 * shows the chosen one and highlights its button. OnShow plays the entry animation, selects the
 * platform-friends tab on the first show and registers a timer handler that sends GetSocialInfoReq
 * at a fixed interval. OnHide stops the animation, hides the page and unregisters the timer.
 */
namespace DRALEBEX
{
	using System;
	using proto;
	using DG.Tweening;
	using LuaInterface;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;

	public class PanelFriendsView : BasePanel
	{
		/// <summary>
		/// Configures the panel as a content panel and attaches two affiliated panels, a top view
		/// and the main-scene bottom button bar, before Init runs.
		/// </summary>
		public PanelFriendsView()
		{
			this.PanelType = EPanelType.Content;
			SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_FRIENDS);
			// topview
			AffiliatedPanelParam topViewParam = new AffiliatedPanelParam();
			topViewParam.ModelId = (int)EModelID.TOPVIEW;
			topViewParam.PanelName = "PanelTopView";
			// The top view's parameters point back to this panel and use local UI sibling index 3.
			var topParam = UIPanelManager.GetTopViewParam(364, 11);
			topParam.parentPanel = this;
			topParam.localUISibling = 3;
			topViewParam.Params = topParam;
            topParam.parentPanel = this;
            topParam.localUISibling = 3;
            AddAffiliatedPanel(topViewParam);
			
			AffiliatedPanelParam bottomBtnsViewParam = new AffiliatedPanelParam();
			bottomBtnsViewParam.ModelId = (int)EModelID.BOTTOMVIEW;
			bottomBtnsViewParam.PanelName = "PanelMainSceneBottomBtnsView";
			// The bottom bar receives the integer parameter 6.
			bottomBtnsViewParam.IntParam = 6;
			AddAffiliatedPanel(bottomBtnsViewParam);
		}

		#region fields name
		
		/// <summary>
		/// Button-state controllers keyed by tab button; SetBtnState walks this map to highlight
		/// the selected tab.
		/// </summary>
		private XDictionary<GameObject, BtnStateController1> mDicBtnStateController = new XDictionary<GameObject, BtnStateController1>();
		
		/// <summary>
		/// Sub-pages keyed by the tab button that opens them; OnClickBtn looks the clicked object
		/// up here.
		/// </summary>
		private XDictionary<GameObject, BasePanelSubPageView> mDicSubPages = new XDictionary<GameObject, BasePanelSubPageView>();
		/// <summary>
		/// The visible sub-page. It stays null until the first OnClickBtn call, which OnShow makes
		/// on the first show.
		/// </summary>
		private BasePanelSubPageView mCurPage = null;

		private GameObject mTopObj;
		private GameObject mBtnFriends;
		private GameObject mBtnFindNewFriend;
		private GameObject mBtnPlatFriend;
		private GameObject mBtnNearbyPlayer;
		private GameObject mBtnBusinessCard;
		private GameObject mBtnZone;

		private GameObject mSubViewFrineds;
		private GameObject mSubViewPlatFrineds;
		private GameObject mSubViewAddFriend;
		private GameObject mSubViewNearByPlayer;
		private GameObject mSubViewBusinessCard;
		private GameObject mSubViewFriendZone;

		private RectTransform mBtnsRect;
		private float mBtnsRectMaxX;

		#endregion

		private UnityEngine.UI.Text mNoFriendNote;
		/// <summary>
		/// The registered social-info delegate, or null when it is not on the global timer.
		/// </summary>
		private Func<float, bool> mGetSocailInfo;

		private bool mDisposed;
		/// <summary>
		/// Guarded by a flag so teardown and timer removal run once.
		/// </summary>
		public override void Dispose()
		{
			if(mDisposed)
			{
				return;
			}
			mDisposed = true;
			
			base.Dispose();
			
			RemoveEvents();
			mCurPage = mCurPage.TryDispose();
			mTopObj = mTopObj.TryDispose();
			mBtnFriends = mBtnFriends.TryDispose();
			mBtnFindNewFriend = mBtnFindNewFriend.TryDispose();
			mBtnNearbyPlayer = mBtnNearbyPlayer.TryDispose();
			mBtnPlatFriend = mBtnPlatFriend.TryDispose();
			mBtnBusinessCard = mBtnBusinessCard.TryDispose();
			mBtnZone = mBtnZone.TryDispose();
			mSubViewFrineds = mSubViewFrineds.TryDispose();
			mSubViewPlatFrineds = mSubViewPlatFrineds.TryDispose();
			mSubViewAddFriend = mSubViewAddFriend.TryDispose();
			mSubViewNearByPlayer = mSubViewNearByPlayer.TryDispose();
			mSubViewBusinessCard = mSubViewBusinessCard.TryDispose();
			mSubViewFriendZone = mSubViewFriendZone.TryDispose();
			mDicBtnStateController = mDicBtnStateController.TryDispose();
			mDicSubPages = mDicSubPages.TryDispose();
			
			SetUpdate_GetSocailInfo(false);
		}

		public override int GetPanelID()
		{
			return (int)EPanelType.PanelFriendsView;
		}

		/// <summary>
		/// Resolves all child objects by path under the panel, builds the sub-page and controller
		/// maps, then sets label text and registers the animations. The paths must exist in the
		/// prefab, because later steps dereference the results directly.
		/// </summary>
		public override void Init()
		{
			mBtnsRect = FindChild("BtsGrounp") as RectTransform;
			// Records the right offset of the button group when Init runs.
			mBtnsRectMaxX = mBtnsRect.offsetMax.x;
			
			mBtnFriends = FindChildObj("BtsGrounp/BtnFriend");
			mBtnFindNewFriend = FindChildObj("BtsGrounp/BtnFindFriend");
			mBtnNearbyPlayer = FindChildObj("BtsGrounp/BtnNearby");
			mBtnPlatFriend = FindChildObj("BtsGrounp/BtnPlatformFriend");
			mBtnBusinessCard = FindChildObj("BtsGrounp/BtnBusinessCard");
			mBtnZone = FindChildObj("BtsGrounp/BtnZone");

			mSubViewFrineds = FindChildObj("ViewContainer/Friends");
			mSubViewPlatFrineds = FindChildObj("ViewContainer/PlatFriends");
			mSubViewAddFriend = FindChildObj("ViewContainer/AddFriend");
			mSubViewNearByPlayer = FindChildObj("ViewContainer/NearbyPlayer");
			mSubViewBusinessCard = FindChildObj("ViewContainer/BusinessCard");
			mSubViewFriendZone = FindChildObj("ViewContainer/Zone");

			mNoFriendNote = GetChildUIScript<UnityEngine.UI.Text>("ViewContainer/NoFriendNote");

			// Only three tabs get sub-pages and state controllers. The nearby, business-card and
			// zone buttons are located and labelled but have no page here.
			mDicSubPages.Add(mBtnFriends, new PanelFriendsMyFriends(m_go, mSubViewFrineds, this));
			mDicSubPages.Add(mBtnFindNewFriend, new PanelFriendsFindFriend(mSubViewAddFriend, this));
			// 平台好友
			mDicSubPages.Add(mBtnPlatFriend, new PanelFriendWithPlatform(m_go, mSubViewPlatFrineds, this));
			
			mDicBtnStateController.Add(mBtnFriends, mBtnFriends.GetComponent<BtnStateController1>());
			mDicBtnStateController.Add(mBtnFindNewFriend, mBtnFindNewFriend.GetComponent<BtnStateController1>());
			mDicBtnStateController.Add(mBtnPlatFriend, mBtnPlatFriend.GetComponent<BtnStateController1>());

			InitComponentText();

            InitAnimation();
        }
		
		/// <summary>
		/// True until the first OnShow has selected the default tab.
		/// </summary>
		private bool isFirst = true;

		private void InitComponentText()
		{
			// Each tab label is set from a string id; the no-friend note also gets its text here.
			mBtnFriends.GetChildUIScript<UnityEngine.UI.Text>("Text").SetTextById(411);
			mBtnPlatFriend.GetChildUIScript<UnityEngine.UI.Text>("Text").SetTextById(410);
			mBtnFindNewFriend.GetChildUIScript<UnityEngine.UI.Text>("Text").SetTextById(385);
            mBtnNearbyPlayer.GetChildUIScript<UnityEngine.UI.Text>("Text").SetTextById(386);
            mBtnBusinessCard.GetChildUIScript<UnityEngine.UI.Text>("Text").SetTextById(387);
            mBtnZone.GetChildUIScript<UnityEngine.UI.Text>("Text").SetTextById(388);
			mNoFriendNote.SetTextById(413);
        }

		/// <summary>
		/// Registers the panel's entry animations, which OnShow plays and OnHide stops.
		/// </summary>
		void InitAnimation()
		{
            Vector3 ZEROVECTOR3 = Vector3.zero;

            // On iPhone X the button group ends at a horizontal offset instead of the origin.
            if (GameConfig.IsIphonex)
            {
                ZEROVECTOR3 = new Vector3(GameConfig.IphonexOffsetX, 0.0f, 0.0f);
            }

            UIPanelAnimationPrama leftbtns = new UIPanelAnimationPrama();
            leftbtns.Obj = FindChildObj("BtsGrounp").transform;
            leftbtns.TRANSPOSITION = true;
            // The button group slides in from x = -278 to its end position over 0.4 s.
            leftbtns.TransStartPos = new Vector3(-278.0f, 0.0f, 0.0f);
            leftbtns.TransEndPos = ZEROVECTOR3;
            leftbtns.TransCostTime = 0.4f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, leftbtns);

            UIPanelAnimationPrama btnfind = new UIPanelAnimationPrama();
            btnfind.Obj = FindChildObj("BtsGrounp/BtnFindFriend").transform;
            btnfind.ALPHA = true;
            btnfind.StartAlpha = 0.0f;
            btnfind.EndAlpha = 1.0f;
            btnfind.AlphaCostTime = 0.2f;
            // Each tab button fades from 0 to 1 over 0.2 s, starting after a 0.2 s delay.
            btnfind.AlphaDelayTime = 0.2f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, btnfind);

            UIPanelAnimationPrama btnfriend = new UIPanelAnimationPrama();
            btnfriend.Obj = FindChildObj("BtsGrounp/BtnFriend").transform;
            btnfriend.ALPHA = true;
            btnfriend.StartAlpha = 0.0f;
            btnfriend.EndAlpha = 1.0f;
            btnfriend.AlphaCostTime = 0.2f;
            btnfriend.AlphaDelayTime = 0.2f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, btnfriend);

            UIPanelAnimationPrama btnplatfriend = new UIPanelAnimationPrama();
            btnplatfriend.Obj = FindChildObj("BtsGrounp/BtnPlatformFriend").transform;
            btnplatfriend.ALPHA = true;
            btnplatfriend.StartAlpha = 0.0f;
            btnplatfriend.EndAlpha = 1.0f;
            btnplatfriend.AlphaCostTime = 0.2f;
            btnplatfriend.AlphaDelayTime = 0.2f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, btnplatfriend);

            UIPanelAnimationPrama bglist = new UIPanelAnimationPrama();
            Transform viewzone = FindChildObj("ViewContainer/Friends/ViewZone").transform;
            bglist.Obj = viewzone;
            bglist.TRANSPOSITION = true;
            Vector3 bglistend = viewzone.GetAnchoridPosition();
            // The friends list slides up by 275 while fading in. If its anchored position is (0,
            // -50, 0), it starts at (0, -325, 0) and ends at (0, -50, 0) after 0.4 s.
            bglist.TransStartPos = new Vector3(bglistend.x, bglistend.y - 275.0f, bglistend.z);
            bglist.TransEndPos = bglistend;
            bglist.TransCostTime = 0.4f;
            bglist.ALPHA = true;
            bglist.StartAlpha = 0.0f;
            bglist.EndAlpha = 1.0f;
            bglist.AlphaCostTime = 0.2f;
            bglist.AlphaDelayTime = 0.2f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, bglist);

            UIPanelAnimationPrama aplist = new UIPanelAnimationPrama();
            aplist.Obj = FindChildObj("ViewContainer/Friends/BtnApList").transform;
            aplist.ALPHA = true;
            aplist.StartAlpha = 0.0f;
            aplist.EndAlpha = 1.0f;
            aplist.AlphaCostTime = 0.2f;
            aplist.AlphaDelayTime = 0.2f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, aplist);

            UIPanelAnimationPrama actlist = new UIPanelAnimationPrama();
            actlist.Obj = FindChildObj("ViewContainer/Friends/BtnBlackList").transform;
            actlist.ALPHA = true;
            actlist.StartAlpha = 0.0f;
            actlist.EndAlpha = 1.0f;
            actlist.AlphaCostTime = 0.2f;
            actlist.AlphaDelayTime = 0.2f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, actlist);
        }

        /// <summary>
        /// Click handlers go only on the three tabs that have sub-pages.
        /// </summary>
        public override void InitEvent()
		{
			UGUIClickHandler.Get(mBtnFriends).onPointerClick += OnClickBtn;
			UGUIClickHandler.Get(mBtnFindNewFriend).onPointerClick += OnClickBtn;
			UGUIClickHandler.Get(mBtnPlatFriend).onPointerClick += OnClickBtn;
		}

		/// <summary>
		/// Hides the old page, then shows the clicked button's page; an unknown object falls back
		/// to the friends page. Returns true so the click counts as handled.
		/// </summary>
		private bool OnClickBtn(UnityEngine.GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{
			if(null != mCurPage)
			{
				mCurPage.OnHide();
			}

			// For the fallback case, SetBtnState gets the original object, so no tab appears
			// pressed while the friends page is shown.
			mCurPage = mDicSubPages.ContainsKey(obj) ? mDicSubPages[obj] : mDicSubPages[mBtnFriends];
			
			mCurPage.OnShow();
			SetBtnState(obj);

			return true;
		}

		/// <summary>
		/// The stored delegate is both the handle passed to RemoveUpdateHandler and the registered
		/// flag, so repeated adds or removes do nothing.
		/// </summary>
		private void SetUpdate_GetSocailInfo(bool add)
		{
			if(add)
			{
				if(null == mGetSocailInfo)
				{
					mGetSocailInfo = GetSocailInfo;
					GlobalLogic.gTimer.AddUpdateHandler(mGetSocailInfo);
				}
			}
			else
			{
				if(null != mGetSocailInfo)
				{
					GlobalLogic.gTimer.RemoveUpdateHandler(mGetSocailInfo);
					mGetSocailInfo = null;
				}
			}
		}

		/// <summary>
		/// Also runs on OnBack. The registration guard stops the timer handler from being added
		/// twice.
		/// </summary>
		public override void OnShow()
		{
			
            SimpleSingleton<UIPanelAnimation>.Instance.Play(this);

            // The first show makes the platform-friends tab the default by simulating its click
            // with null event data.
            if (isFirst)
            {
                OnClickBtn(mBtnPlatFriend, null);
                isFirst = false;
            }
            
			mCurPage.OnShow();
			// Marks the friends view as the current login-scene state; OnHide sets it back to the
			// main view.
			SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.FRIENDS_VIEW;
			SetUpdate_GetSocailInfo(true);
			CheckSubPgeBtnsRedPointerSate();
		}

		/// <summary>
		/// Asks every sub-page to refresh its red-dot indicator, skipping null pages.
		/// </summary>
		private void CheckSubPgeBtnsRedPointerSate()
		{
			List<KeyValuePair<GameObject, BasePanelSubPageView>> list = mDicSubPages.GetList();
			for (int i = 0, max = list.Count; i < max ; ++i)
			{
				var item = list[i];
				if(null != item.Value)
				{
					item.Value.UpdateRedPointer();
				}
			}
		}

		/// <summary>
		/// Counts down from the configured interval, so the first request after construction waits
		/// one full interval.
		/// </summary>
		private float updateTime = GameConfig.GET_SOCAIL_INFO_INTERVAL_TIME;
		/// <summary>
		/// Runs on every timer tick but counts down only while the panel is open. When the
		/// countdown reaches zero or below, it resets to the interval and sends one
		/// GetSocialInfoReq. It always returns false.
		/// </summary>
		private bool GetSocailInfo(float t)
		{
			if(IsOpen())
			{
				updateTime -= t;
				if (updateTime <= 0.0f)
				{
					updateTime = GameConfig.GET_SOCAIL_INFO_INTERVAL_TIME;
					GetSocialInfoReq login = new GetSocialInfoReq();
					SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.GET_SOCIAL_INFO_REQ, login);
				}
			}

			return false;
		}

		/// <summary>
		/// Click handler that returns to the previous panel through the panel manager.
		/// </summary>
		private bool ClosePanel(UnityEngine.GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{
			UIPanelManager.BackPanel();
			return true;
		}

		/// <summary>
		/// Sets the controller of the button equal to obj to PRESSED and all others to NORMAL.
		/// </summary>
		private void SetBtnState(GameObject obj)
		{
			List<KeyValuePair<GameObject, BtnStateController1>> list = mDicBtnStateController.GetList();
			for (int i = 0; i < list.Count; i++)
			{
				KeyValuePair<GameObject, BtnStateController1> btnPair = list[i];
				if (btnPair.Key.Equals(obj))
				{
					mDicBtnStateController[btnPair.Key].SetState(BtnStateController1.E_BtnState.PRESSED);
				}
				else
				{
					mDicBtnStateController[btnPair.Key].SetState(BtnStateController1.E_BtnState.NORMAL);
				}
			}
		}

		/// <summary>
		/// Forwards search results to the find-friend page; the cast assumes that page is the one
		/// registered under mBtnFindNewFriend.
		/// </summary>
		public void UpdateSearchResult(List<PbRoleIconInfo> role_list)
		{
			PanelFriendsFindFriend find = mDicSubPages[mBtnFindNewFriend] as PanelFriendsFindFriend;
			find.UpdateSearchResult(role_list);
		}

		/// <summary>
		/// Redraws the friends list, then refreshes all red dots, because the invitation count can
		/// change them.
		/// </summary>
		public void UpdateInvitationListView()
		{
			if(mDicSubPages[mBtnFriends] != null)
			{
				(mDicSubPages[mBtnFriends] as PanelFriendsMyFriends).ShowListView();
			}
			CheckSubPgeBtnsRedPointerSate();
		}

		/// <summary>
		/// Redraws the platform-friends page's list.
		/// </summary>
		public void UpdateInvitationPlatListView()
		{
			if (mDicSubPages[mBtnFriends] != null)
			{
				(mDicSubPages[mBtnPlatFriend] as PanelFriendWithPlatform).ShowListView();
			}
		}

		/// <summary>
		/// Shows or hides the "no friends" text when the text component was found.
		/// </summary>
		public void SetNoFriendNote(bool show)
		{
			if(null != mNoFriendNote)
			{
				mNoFriendNote.gameObject.SetActive2(show);
			}
		}
		
		/// <summary>
		/// Returning to this panel replays the full show sequence.
		/// </summary>
		public override void OnBack()
		{
			OnShow();
		}

		/// <summary>
		/// Clears every handler on each listed button object.
		/// </summary>
		private void RemoveEvents()
		{
			UGUIClickHandler.Get(mBtnFriends).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnFindNewFriend).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnNearbyPlayer).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnBusinessCard).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnZone).RemoveAllHandler(true);
		}

		/// <summary>
		/// Hides the panel first so the timer and page are shut down, then tears down the current
		/// page and the button controllers and drops all references.
		/// </summary>
		public override void OnDestroy()
		{
			OnHide();
			RemoveEvents();
			if (mCurPage != null)
			{
				mCurPage.OnDestroy();
				mCurPage = null;
			}

			List<KeyValuePair<GameObject, BtnStateController1>> list = mDicBtnStateController.GetList();
			for (int i = 0; i < list.Count; i++)
			{
				KeyValuePair<GameObject, BtnStateController1> btnPair = list[i];
				if (null != btnPair.Value)
				{
					btnPair.Value.Dispose();
				}
			}

			mBtnFriends = null;
			mBtnFindNewFriend = null;
			mBtnNearbyPlayer = null;
			mBtnBusinessCard = null;
			mBtnZone = null;
			
			mSubViewFrineds = null;
			mSubViewPlatFrineds = null;
			mSubViewAddFriend = null;
			mSubViewNearByPlayer = null;
			mSubViewBusinessCard = null;
			mSubViewFriendZone = null;
			
			mDicBtnStateController = null;
			mDicSubPages = null;
		}

		public override void OnHide()
		{
            SimpleSingleton<UIPanelAnimation>.Instance.StopAnimation(this);
            // Zeroing the countdown makes the first open tick after the panel shows again send a
            // request at once: 0 minus the delta time is at or below zero.
            updateTime = 0;
			// mCurPage is null when the panel was never shown, since only the first show selects
			// a page.
			if (null != mCurPage)
			{
				mCurPage.OnHide();
			}
			// Restores the main-view login-scene state set in OnShow.
			SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.MAIN_VIEW;
			SetUpdate_GetSocailInfo(false);
		}
		
		public override void Update()
		{}
	}
}
