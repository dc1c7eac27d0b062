/*
 * Runs the panel where matched players confirm they are ready, counting down from the server's
 * match success time. OnShow fills the team slots, registers a per-frame countdown handler with
 * the global timer and arms the start button, which sends a prepare command. Ready notifications
 * from outside (OnPlayerReady, OnAllPlayerReady, OnCancelPrepare) update slot icons, the ready
 * counter and the timer registrations. When the countdown passes zero, the panel reports an
 * unconfirmed player or hides itself and logs in to the server again. OnHide, OnDestroy and
 * Dispose unregister the timer handlers and reset the shared state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using proto;

namespace DRALEBEX {
public class PanelReadyToEnterGameView : BasePanel
{
	private Transform mBtnStart;
	private GameObject mBtnCancel;
	private Text mTextCdTime;
	private Text mTitle;
	private Text mReadyCountText;
	private Text mMatchTipText;
	private GameObject playerIconPrefab;
	private Transform mContainer;
	private Button btnStart;
	private Button btnCancel;
	private Transform mRightTopLine;
	private Sprite mDefaultPlayerIcon;

	private MultplyItem mMyTeamMultplayItem;
	private MultplyItem mOtherTeamMultplayItem;

	private DateTime mMatchSuccessDateTime;

	/// <summary>
	/// Set once per show to twice the friendly army count; used only as the right-hand number of
	/// the ready counter.
	/// </summary>
	private int mTotalPlayerCount = 0;
	/// <summary>
	/// Taken from the logic object on each ready notification rather than counted here, so repeated
	/// notifications for one player do not change it.
	/// </summary>
	private int mReadyPlayerCount = 0;
	private int mCurCdTime = GameConfig.READY_TO_SELECT_HERO;
	private float mTimerCd = Time.realtimeSinceStartup;
	/// <summary>
	/// Set before any prepare command is sent, so the zero-second check does not report this player
	/// as unconfirmed once they have tried to confirm.
	/// </summary>
	private bool mIsSendReadyCmd = false;

	/// <summary>
	/// Collects frame time so that the countdown logic runs about once per second rather than every
	/// frame.
	/// </summary>
	private float mTimerHelper;

	/// <summary>
	/// Five fixed slots per team, filled by index from the team lists; players beyond the fifth
	/// have no slot.
	/// </summary>
	private UIDescInfo[] mToggleMyTeam = new UIDescInfo[5];
	private UIDescInfo[] mToggleOtherTeam = new UIDescInfo[5];

	private Func<float, bool> mCDtimerHandler;
	private Action<TimeoutInfo> mCanceReadyViewState;
	/// <summary>
	/// Rich-text format with the ready count as {0} and the total as {1}, drawn in different
	/// colours and sizes.
	/// </summary>
	private string mReadyTextFormat = "<color=#A3FEF7><size=30>{0}</size></color><color=#6A9DA6><size=24> / {1}</size></color>";

	public PanelReadyToEnterGameView()
	{
		panelType = EPanelType.Content;
		isRoot = true;
		SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_START);
	}

	public override int GetPanelID()
	{
		return (int)EPanelType.PanelReadyToEnterGameView;
	}
		
	public override void Init()
	{
		mBtnStart = FindChildObj("Image/Layout/BtnStart").transform;
		mBtnCancel = FindChildObj("Image/Layout/BtnCancel");
		mTitle = GetChildUIScript<Text>("Image/root/Title");
		mTextCdTime = GetChildUIScript<Text>("Image/cd");
		playerIconPrefab = FindChildObj("Image/Player");
		btnStart = GetChildUIScript<Button>("Image/Layout/BtnStart");
		btnCancel = GetChildUIScript<Button>("Image/Layout/BtnCancel");
		mContainer = FindChildObj("Image").transform;
		mReadyCountText = GetChildUIScript<Text>("Image/ReadyCount");
		mMatchTipText = GetChildUIScript<Text>("Image/MatchTip");
		for(int i = 0; i < 5; ++i)
		{
			string path = string.Format("Image/MyTeam/MyTeam{0}", i + 1);
			mToggleMyTeam[i] = GetChildUIScript<UIDescInfo>(path);
			path = string.Format("Image/OtherTeam/MyTeam{0}", i + 1);
			mToggleOtherTeam[i] = GetChildUIScript<UIDescInfo>(path);
		}
			
		// The first slot's starting sprite becomes the default icon that SetIconState puts back
		// whenever a slot is reset to not ready.
		mDefaultPlayerIcon = mToggleMyTeam[0].Icon.sprite;
		InitComponent();
	}

	private void InitShow()
	{
		for(int i = 0; i < 5; ++i)
		{
			mToggleMyTeam[i].Icon.gameObject.SetActive(true);
			mToggleOtherTeam[i].Icon.gameObject.SetActive(true);
			mToggleMyTeam[i].Icon2.gameObject.SetActive(false);
			mToggleOtherTeam[i].Icon2.gameObject.SetActive(false);
		}
		if (ModelActiveConfig.IsAutoSureStart)
		{	
			IsAutoStart();
		}
	}
		
	/// <summary>
	/// Frame callback for the global timer; t is the elapsed frame time. Each branch checks one
	/// exact whole-second value, so it runs only on the tick whose computed count equals that
	/// value.
	/// </summary>
	private bool CDtimerHandler(float t)
	{
		if (IsOpen()) {
			mTimerHelper += t;
			if (mTimerHelper >= 1.0f) {
				// Subtracting one second instead of zeroing keeps the leftover fraction, so a long
				// frame is caught up over the following frames.
				mTimerHelper -= 1.0f;
				// secondsLeft is the seconds left, counted from the server's match success time rather than
				// from when the panel opened. It goes negative once the deadline passes. For
				// example, with mCurCdTime 15 and 20 seconds since the match, secondsLeft is -5.
				var secondsLeft = mCurCdTime - TimeUtil.GetCdTimeByServerTime (mMatchSuccessDateTime);
				mTextCdTime.SetText(TimeUtil.FormatTime(secondsLeft, 1));
				
				// Five seconds past the deadline the panel is hidden and a fresh login is started;
				// true is returned to the timer after each of the two reconnect branches.
				if (secondsLeft == -5) 
				{
					UIPanelManager.HidePanelByTypeFromStack(this, true);
					GameLogic.Instance.mReconnector.ReLoginServer();
					return true;
				}
				else 
				if (secondsLeft <= -GameConfig.AUTO_RECONNECT_TIME && secondsLeft % GameConfig.AUTO_RECONNECT_TIME == 0)
				{
					UIPanelManager.HidePanelByTypeFromStack (this, true);
					GameLogic.Instance.mReconnector.ReLoginServer ();
					return true;
				}
				else
				if (secondsLeft == 0)
				{
					// At zero the start button is grayed and loses its click handlers, so a late
					// click cannot send a prepare command.
					GrayUtils.SetObjAndChildsGray(mBtnStart.gameObject, true);
					UGUIClickHandler.Get (mBtnStart).RemoveAllHandler();
					if (null != mLogic && false == (mLogic as PanelReadyToEnterGameLogic).IsPlayerReadyByUID (GameConfig.uid) && false == mIsSendReadyCmd) 
					{
						//匹配确认阶段玩家未确认进入游戏，强制上报服务器踢除
						ClientReportGameNotConfirmJoinRep reqData = new ClientReportGameNotConfirmJoinRep ();

						SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.CLIENT_REPORT_GAME_NOT_CONFIRM_JOIN_REQ, reqData);

					}
				}
			}

		}

		return false;
	}

	private void HidePanelDelay()
	{
		GameLogic.Instance.mReconnector.ReconnectMode = false;

	}

	/// <summary>
	/// The null check keeps the handler from being registered twice; clearing the field on removal
	/// lets the next show register it again.
	/// </summary>
	private void SetUpdateHandlerResetBtnLogicState(bool add)
	{
		if (add) {
			if (null == mCDtimerHandler) {
				mCDtimerHandler = CDtimerHandler;
				GlobalLogic.gTimer.AddUpdateHandler (mCDtimerHandler);
			}
		}
		else
		{
			if (null != mCDtimerHandler) {
				GlobalLogic.gTimer.RemoveUpdateHandler (mCDtimerHandler);
				mCDtimerHandler = null;
			}
		}
	}
		

	/// <summary>
	/// Timeout callback: only while the panel is open it returns the login scene state to the main
	/// view and hides the panel, and in team mode it also closes every panel and asks for the group
	/// panel to open.
	/// </summary>
	public void CanceReadyViewState(TimeoutInfo t)
	{
		if (IsOpen ()) {
			DataGlobal gdata = SimpleSingleton<DataManager>.Instance.GlobalData as DataGlobal;
			gdata.CurLoginScenePanelID = ECurLoginSceneState.MAIN_VIEW;
			UIPanelManager.HidePanelByTypeFromStack (this, true);
			if (SimpleSingleton<DataManager> .Instance.GlobalData.IsTeamMode ()) {
				UIPanelManager.HideAllPanel ();
				PanelEvents.notifier.DispatchCmd ("PANEL_CREATE_GROUNP_OPEN", null);
			}
		}
	}

	/// <summary>
	/// Same guard as the update handler: a second add while one is pending is ignored, and removal
	/// clears the field so a later add is possible.
	/// </summary>
	private void SetTimeOutHandlerCanceReadyViewState(bool add, float delay = 0f)
	{
		if (add) {
			if (null == mCanceReadyViewState) {
				mCanceReadyViewState = CanceReadyViewState;
				GlobalLogic.gTimer.SetTimeout (mCanceReadyViewState, delay);
			}
		}
		else
		{
			if (null != mCanceReadyViewState) {
				GlobalLogic.gTimer.RemoveTimeout (mCanceReadyViewState);
				mCanceReadyViewState = null;
			}
		}
	}

	private void InitComponent()
	{
		mTitle.SetTextById(36);
		Text title = GetChildUIScript<Text> ("Image/Text2");
		title.SetTextById(39);

		mBtnStart.GetComponentInChildren<Text> ().SetTextById (16);
		mBtnCancel.GetChildUIScript<Text> ("Text").SetTextById (57);
	}

	public override void InitEvent()
	{
	}

	private void OnClickBtnStart (GameObject go, PointerEventData data)
	{

	}

	/// <summary>
	/// Sets the sent flag before sending GAME_PREPARE so the countdown sees it; the button itself
	/// is hidden only when the server's ready notification for this uid arrives.
	/// </summary>
	private bool OnStartBtnClickCallBack(GameObject go, PointerEventData data)
	{
		mIsSendReadyCmd = true;

		GamePrepare reqMsg = new GamePrepare ();
		SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd(E_NetMatchCmd.GAME_PREPARE, reqMsg);

		return true;
	}
	/// <summary>
	/// Same request as the start button, sent without a click when auto-confirm is on.
	/// </summary>
	public void IsAutoStart()
	{
		mIsSendReadyCmd = true;
		GamePrepare reqMsg = new GamePrepare ();
		SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd(E_NetMatchCmd.GAME_PREPARE, reqMsg);
	}

	private bool OnCancelBtnClickCallBack(GameObject go, PointerEventData data)
	{
		GameCancelPrepare reqMsg = new GameCancelPrepare ();
		SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd(E_NetMatchCmd.GAME_CANCEL_PREPARE, reqMsg);
		return true;
	}

	/// <summary>
	/// Does nothing until the logic object is attached. Both team lists are searched, because the
	/// uid can belong to either side.
	/// </summary>
	public void OnPlayerReady(ulong uid, bool prepared)
	{
		if (null == mLogic)
			return;
		
		mReadyPlayerCount = (mLogic as PanelReadyToEnterGameLogic).GetPreparedPlayerCount ();
		if (uid == GameConfig.uid && prepared)
		{
			// Only this client's own confirmed ready plays the sound and hides the start button.
			SimpleSingleton<MAudioManager>.Instance.Play (300059, GameLogic.Instance.transform);
			OnRspConfirm();
		}
		FightListInfo data = SimpleSingleton<DataManager>.Instance.mFightListInfo;
		SetPlayerReadyState (data.mMyTeamInfo, mToggleMyTeam, uid, prepared);
		SetPlayerReadyState (data.mOtherTeamInfo, mToggleOtherTeam, uid, prepared);

		var countText = string.Format(mReadyTextFormat,
			mReadyPlayerCount, mTotalPlayerCount); 

		mReadyCountText.SetText(countText);
	}

	/// <summary>
	/// Once everyone is ready the countdown and timeout stop, so neither the unconfirmed report nor
	/// the reconnect can fire.
	/// </summary>
	public void OnAllPlayerReady()
	{
		SetUpdateHandlerResetBtnLogicState (false);
		SetTimeOutHandlerCanceReadyViewState (false);
	}

	public void OnCancelPrepare()
	{
		SetUpdateHandlerResetBtnLogicState (false);
		SetTimeOutHandlerCanceReadyViewState (false);

		DisableAllBtn ();
	}

	/// <summary>
	/// The slot index is the player's position in the list; matches at positions the slot array
	/// cannot hold are skipped.
	/// </summary>
	private void SetPlayerReadyState(List<FightListInfo.HeroInfoRecord> players, UIDescInfo[] toggles, ulong uid, bool prepared)
	{
		for (int i = 0; i < players.Count; ++i) {
			PbFullGameRole role = players [i].mGameRole;
			if (role.match_role.uid == uid)
			{
				int index = i;
				if (toggles.Length > index)
				{
					SetIconState (prepared, toggles [index], role.match_role.image_id);
				}
			}
		}
	}

	public void OnRspConfirm()
	{
		mBtnStart.gameObject.SetActive2 (false);
	}

	public void DisableAllBtn()
	{
		GrayUtils.SetObjAndChildsGray(mBtnStart.gameObject, true);
		UGUIClickHandler.Get (mBtnStart).RemoveAllHandler();
	}

	/// <summary>
	/// An empty own team clears the match data and hides the panel, returning before any timer or
	/// click handler is registered.
	/// </summary>
	public override void OnShow()
	{
		InitShow ();
		int iCurMyTeamInfoCount = SimpleSingleton<DataManager>.Instance.mFightListInfo.mMyTeamInfo.Count;
		if (iCurMyTeamInfoCount == 0)
		{
			CancelMatch();
			HidePanel(true);
			return;
		}
		Handheld.Vibrate ();
		SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.READY_TO_ENTER_GAME_VIEW;

		// The countdown is measured against this server time, so reopening the panel does not
		// restart the wait.
		mMatchSuccessDateTime = TimeUtil.GetTime (SimpleSingleton<DataManager>.Instance.GlobalData.MatchSuccessTime);
		CreatePlayerIcon ();
		AddEventListener ();
		btnStart.gameObject.SetActive2 (true);
		mTextCdTime.SetText (TimeUtil.FormatTime (mCurCdTime, 1));
		mCurCdTime = GameConfig.READY_TO_SELECT_HERO;
		mTimerCd = Time.realtimeSinceStartup;
		SetUpdateHandlerResetBtnLogicState (true);
		// Slides the panel in from 960 units to the right over half a second.
		mContainer.SetLocalPositionX (+960);
		mContainer.DOLocalMoveX(0, 0.5f);

		mTimerHelper = 0;
		int totalPlayerCount = 0;
		DataGlobal gdata = SimpleSingleton<DataManager>.Instance.GlobalData as DataGlobal;
		uint gameMode = (uint)gdata.GameMode;
		// Both teams are the same size; for example a friendly army count of 5 gives 10 and an
		// opening counter of "0 / 10".
		totalPlayerCount = 2 * gdata.FriendlyArmyCount;

		mTotalPlayerCount = totalPlayerCount;
		var countText = string.Format(mReadyTextFormat,
			mReadyPlayerCount, mTotalPlayerCount); 

		mReadyCountText.SetText(countText);

		// Removes gray left by an earlier zero-second tick or cancel, since those are never undone
		// elsewhere.
		GrayUtils.SetObjAndChildsGray(mBtnStart.gameObject, false);
		SimpleSingleton<MAudioManager>.Instance.Play (300056, GameLogic.Instance.transform);
		BasePanel panel = UIPanelManager.GetPanel ("PanelSignIn");
		if (null != panel && panel.IsOpen ()) {
			UIPanelManager.HidePanelByName ("PanelSignIn", true);
		}
	}

	/// <summary>
	/// Own team size decides how many slots are shown on both sides; with 3 members, slots 0 to 2
	/// show not-ready icons on each team and slots 3 and 4 are hidden.
	/// </summary>
	private void CreatePlayerIcon()
	{
		int iCurMyTeamInfoCount = SimpleSingleton<DataManager>.Instance.mFightListInfo.mMyTeamInfo.Count;
		for (int i = 0; i < 5; ++i) {
			if (i > iCurMyTeamInfoCount - 1) {
				mToggleMyTeam [i].gameObject.SetActive2 (false);
				mToggleOtherTeam [i].gameObject.SetActive2 (false);
			} else {
				mToggleMyTeam [i].gameObject.SetActive2 (true);
				SetIconState (false, mToggleMyTeam [i]);
				mToggleOtherTeam [i].gameObject.SetActive2 (true);
				SetIconState (false, mToggleOtherTeam [i]);
			}
		}
	}

	private void AddEventListener()
	{
		// Removing before adding keeps repeated shows from stacking the handler, so one click
		// sends one prepare command.
		UGUIClickHandler.Get (mBtnStart).onPointerClick -= OnStartBtnClickCallBack;
		UGUIClickHandler.Get (mBtnStart).onPointerClick += OnStartBtnClickCallBack;
	}

	/// <summary>
	/// Resets slots, the sent flag, the ready count and the countdown length, and unregisters both
	/// timer callbacks so a hidden panel does not keep counting.
	/// </summary>
	public override void OnHide()
	{
		mTimerCd = Time.realtimeSinceStartup;
		foreach(var item in mToggleOtherTeam)
		{
			if(null != item)
				SetIconState(false, item);
		}
		foreach(var item in mToggleMyTeam)
		{
			if(null != item)
				SetIconState(false, item);
		}
		mIsSendReadyCmd = false;
		mReadyPlayerCount = 0;
		mCurCdTime = GameConfig.READY_TO_SELECT_HERO;
		SetUpdateHandlerResetBtnLogicState (false);
		SetTimeOutHandlerCanceReadyViewState (false);
	}

	/// <summary>
	/// Not ready dims the frame to alpha 50/255, stops the ready effect, restores the default
	/// sprite and hides the second icon. Ready copies the main icon's colour with full alpha onto
	/// the frame and starts the effect at 2.6 units below the slot at scale 2.8.
	/// </summary>
	private void SetIconState(bool ready, UIDescInfo descInfo, uint gender = 0)
	{
		if (!ready) {
			Color descColor = descInfo.Frame.color;
			descColor.a = 50.0f / 255;
			descInfo.Frame.color = descColor;

			SimpleSingleton<UIEffectManager>.Instance.StopEffect(descInfo.transform , eUIEffectType.MatchingReadyEffect);
			descInfo.Icon.sprite = mDefaultPlayerIcon;
			descInfo.Icon2.gameObject.SetActive2 (false);
		} else {
			Color descColor = descInfo.Icon.color;
			descColor.a = 255.0f / 255;
			descInfo.Frame.color = descColor;

			SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.MatchingReadyEffect, descInfo.transform, -260 * Vector3.up / 100, 280 * Vector3.one  / 100 , Vector3.zero  , string.Empty, true, false, true);
			descInfo.Icon2.gameObject.SetActive2 (true);
		}
	}
		
	private void CancelMatch()
	{
		SimpleSingleton<GlobalFunction>.Instance.ClearMatchData ();
	}

	public override void OnBack()
	{
		
	}

	public override void OnDestroy()
	{
		// OnHide already resets the slots and unregisters the timers; the calls after it only
		// release references.
		OnHide();
		SetUpdateHandlerResetBtnLogicState (false);
		SetTimeOutHandlerCanceReadyViewState (false);
		UGUIClickHandler.Get (mBtnStart).RemoveAllHandler ();
		mBtnStart = mBtnStart.TryDispose ();
		mBtnCancel = mBtnCancel.TryDispose ();
		mTextCdTime = mTextCdTime.TryDispose ();
		mToggleMyTeam = mToggleMyTeam.TryDispose ();
		mToggleOtherTeam = mToggleOtherTeam.TryDispose ();
		mReadyCountText = mReadyCountText.TryDispose ();
		mMatchTipText = mMatchTipText.TryDispose ();
		playerIconPrefab = playerIconPrefab.TryDispose ();
		mContainer = mContainer.TryDispose ();
		btnStart = btnStart.TryDispose ();
		btnCancel = btnCancel.TryDispose ();
		mDefaultPlayerIcon = mDefaultPlayerIcon.TryDispose ();
		mMyTeamMultplayItem = mMyTeamMultplayItem.TryDispose ();
		mOtherTeamMultplayItem = mOtherTeamMultplayItem.TryDispose ();

	}

	public override void Update()
	{
		
	}

	/// <summary>
	/// Drops the countdown handler and every click handler on the start button.
	/// </summary>
	private void RemoveEvents()
	{
		SetUpdateHandlerResetBtnLogicState (false);
		UGUIClickHandler.Get (mBtnStart).RemoveAllHandler ();
	}

	/// <summary>
	/// Stops the ready effect on every slot of both teams, skipping empty entries.
	/// </summary>
	private void RemoveAllEffect() 
	{
		for (int i = 0, listLength = mToggleOtherTeam.Length; i < listLength; i++) {
			UIDescInfo item = mToggleOtherTeam [i];
			if (null != item) {
				SimpleSingleton<UIEffectManager>.Instance.StopEffect (item.transform, eUIEffectType.MatchingReadyEffect);
			}
		}
		for (int i = 0, listLength = mToggleMyTeam.Length; i < listLength; i++) {
			UIDescInfo item = mToggleMyTeam [i];
			if (null != item) {
				SimpleSingleton<UIEffectManager>.Instance.StopEffect (item.transform, eUIEffectType.MatchingReadyEffect);
			}
		}
	}
    /// <summary>
    /// Guard so that Dispose runs its cleanup only once.
    /// </summary>
    private bool mDisposed;

    public override void Dispose()
    {
        if (!mDisposed)
            mDisposed = true;
        else
            return;

        // The base cleanup runs first, then this panel's handlers and effects are removed before
        // the references are released.
        base.Dispose();
        RemoveEvents();
        RemoveAllEffect();
        mBtnStart = mBtnStart.TryDispose();
        mBtnCancel = mBtnCancel.TryDispose();
        mTextCdTime = mTextCdTime.TryDispose();
        mToggleMyTeam = mToggleMyTeam.TryDispose();
        mToggleOtherTeam = mToggleOtherTeam.TryDispose();
        mReadyCountText = mReadyCountText.TryDispose();
        mMatchTipText = mMatchTipText.TryDispose();
        playerIconPrefab = playerIconPrefab.TryDispose();
        mContainer = mContainer.TryDispose();
        btnStart = btnStart.TryDispose();
        btnCancel = btnCancel.TryDispose();
        mDefaultPlayerIcon = mDefaultPlayerIcon.TryDispose();
        mMyTeamMultplayItem = mMyTeamMultplayItem.TryDispose();
        mOtherTeamMultplayItem = mOtherTeamMultplayItem.TryDispose();
    }
}
}
