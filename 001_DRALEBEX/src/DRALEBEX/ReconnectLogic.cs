/*
 * Recovers the client after a network loss. A zone-server re-login loop retries a bounded number
 * of times. A match-server reconnect requests game init info, and the returned game status decides
 * whether to restore the prepare or select panels, reload the battle scene, or return to the main
 * scene. The constructor registers the network and UI handlers, and RegisterAsyncEvent adds the
 * two async-pipe handlers. Update must run each frame to drive two frame watchdogs and drain the
 * async pipe. The handlers share the reconnect flag, attempt counter, last init info and
 * resource-loaded flag. The file also holds a sprite-to-atlas cache and team-id mapping helpers.
 */
namespace DRALEBEX
{
	using System;
	using System.Collections.Generic;
	using ProtoBuf;
	using proto;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using TBL;
	using System.IO;
	using X_GameMode = TBL.X_GameMode;



	public class ReconnectLogic
	{
		/// <summary>
		/// Upper bound on automatic login attempts per ReLoginServer cycle. TryReconnectTimes stops
		/// the loop when the counter reaches it, so with 7 the seventh attempt is the last.
		/// </summary>
		public static int RECONNECT_MAX_COUNT = 7;

		//重连
		private float mTimeHelper;
		/// <summary>
		/// Latest init info from the match server. CheckInitInfo treats null as having no game and
		/// goes to the main scene.
		/// </summary>
		private GameGetInitInfoRsp mInitInfo;
		private bool mReconnectMode;
		/// <summary>
		/// Set by the LOAD_GAME_RESOURCE_OVER event and cleared before each battle-scene load.
		/// InBattle sends the load-finished notice only while it is true.
		/// </summary>
		private bool mResourceLoadFinish;
		private int mReconnectCount;
		private bool mReconnectToGateServer;
		/// <summary>
		/// The last seen FrameInfo.CurFrame, and how long it has stayed unchanged, for the stall
		/// watchdog in FrameDriverUpdate.
		/// </summary>
		private int mCurFrame = 0;
		private double mCheckFrameTime = 0.0;
		/// <summary>
		/// Time the client has stayed fewer than 5 frames behind the server frame, used by the
		/// auto-begin check in FrameDriverUpdate2.
		/// </summary>
		private double mAutoBeginCheckFrameTime = 0.0;
		/// <summary>
		/// Arms the stall watchdog. It is set on each match-server connect and cleared by
		/// StopCheckCurFrame or after the watchdog triggers a re-login.
		/// </summary>
		private bool beginCheck = false;

		public ReconnectLogic()
		{
			InitEvent();
		}

		public bool ReconnectMode
		{
			get
			{
				return mReconnectMode;
			}

			set
			{
				mReconnectMode = value;
			}
		}

		public int ReconnectCount
		{
			get
			{
				return mReconnectCount;
			}
		}

		public bool ReconnectToGateServer
		{
			get
			{
				return mReconnectToGateServer;
			}

			set
			{
				mReconnectToGateServer = value;
			}
		}



		/// <summary>
		/// Subscribes handlers for match responses, zone and match connection events, resource-load
		/// completion and the background timeout. It runs once, from the constructor.
		/// </summary>
		private void InitEvent()
		{
			SimpleSingleton<BridgeMatch>.Instance.Regist((ushort)E_NetMatchCmd.GAME_STATUS_CHECK_RSP, OnGetGameStatus);
			SimpleSingleton<BridgeMatch>.Instance.Regist((ushort)E_NetMatchCmd.GAME_STATUS_KING_RSP, OnGetKingStatus);
			E_NetMsg.sPipe.Regist(NetMsgType.DISCONNECTED_ZONE, OnZoneConnectionStop);
			E_NetMsg.sPipe.Regist(NetMsgType.DISCONNECTED_MATCH, OnConnectedMatchServerFail);
			E_NetMsg.sPipe.Regist(NetMsgType.CONNECTED_ZONE, OnConnectedServer);
			E_NetMsg.sPipe.Regist(NetMsgType.CONNECT_FAILED_ZONE, OnConnectedFail);
			E_NetMsg.sPipe.Regist(NetMsgType.RECONNECT_BATTLE_SERVER, ReconnectToBattleServer);
			E_NetMsg.sPipe.Regist(NetMsgType.CONNECTED_MATCH, OnConnectedToMatchServer);
			SimpleSingleton<BridgeMatch>.Instance.Regist((ushort)E_NetMatchCmd.GAME_NOTIFY_SYNC_INIT_INFO, OnGetInitInfo);
			PanelEvents.notifier.Regist(PanelEvents.LOAD_GAME_RESOURCE_OVER, ResourceLoadFinish);
			E_AppEvent.sNotifier.Regist(E_AppEvent.BACKGROUND_TO_FRONT_OVERTIME, BackToFrontOverTime);
		}

		public void RegisterAsyncEvent()
		{
			var asyncPipe = SimpleSingleton<VMCache>.Instance.EventPipeToKernal;
			asyncPipe.Regist(AsyncEventPipe.CLOSE_WAITINGPANEL, CloseWaitingPanel);
			asyncPipe.Regist(AsyncEventPipe.HAVE_ERROR_GOTO_MAIN_SCENE, HaveErrorGoToMainScene);
		}


		/// <summary>
		/// Runs the stall check, then the auto-begin check, then drains the async pipe, so queued
		/// events such as CLOSE_WAITINGPANEL reach their handlers here.
		/// </summary>
		public void Update()
		{
			FrameDriverUpdate();
			FrameDriverUpdate2();
			AsyncEventPipe asyncPipe = SimpleSingleton<VMCache>.Instance.EventPipeToKernal;
			if (asyncPipe != null)
			{
				asyncPipe.Receive();
			}
		}

		public void StopCheckCurFrame()
		{
			beginCheck = false;
		}

		/// <summary>
		/// Watchdog for a frozen simulation. While armed and past frame 0, it adds deltaTime while
		/// FrameInfo.CurFrame stays the same and resets on any change. For example, with
		/// AUTO_RECONNECT_TIME 5, a frame stuck for just over 5 seconds calls ReLoginServer once
		/// and disarms until the next match connect.
		/// </summary>
		private void FrameDriverUpdate()
		{
			if (!beginCheck)
				return;
			if (FrameInfo.CurFrame < 1)
				return;
			if (mCurFrame == FrameInfo.CurFrame)
			{
				mCheckFrameTime += Time.deltaTime;
			}
			else
			{
				mCurFrame = FrameInfo.CurFrame;
				mCheckFrameTime = 0;
			}
			if (mCheckFrameTime > GameConfig.AUTO_RECONNECT_TIME)
			{
				ReLoginServer();
				beginCheck = false;
				mCheckFrameTime = 0;
			}
		}

		/// <summary>
		/// Starts the game on its own when the scene change has not begun. It accumulates time
		/// while the client is fewer than 5 frames behind ServerFrame, or ahead of it, and resets
		/// when the gap is 5 or more. Past GameConfig.AutoBeginTime it calls OnGameBegin. The timer
		/// is not reset, so the call repeats on later ticks while AlreadyBegin stays false.
		/// </summary>
		private void FrameDriverUpdate2()
		{
			if (GameLogic.Instance.SceneChangeLogic.AlreadyBegin)
				return;
			if (FrameInfo.CurFrame < 1)
				return;
			if (FrameInfo.ServerFrame - FrameInfo.CurFrame < 5)
			{
				mAutoBeginCheckFrameTime += Time.deltaTime;
			}
			else
			{
				mAutoBeginCheckFrameTime = 0;
			}
			if (mAutoBeginCheckFrameTime > GameConfig.AutoBeginTime)
			{
				GameLogic.Instance.SceneChangeLogic.OnGameBegin(null);
			}
		}


		/// <summary>
		/// button click
		/// reconnect to battle server
		/// </summary>
		/// <param name="msg"></param>
		private void ReconnectToBattleServer(ref PipeMsg msg)
		{
			// If the login account changed, the reconnect is abandoned and the client returns to
			// the main scene.
			if (GameLogic.Instance.mGameLogin.AccountChanged)
			{
				//reset account 
				GotoMainScene();
				return;
			}

			SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(EUserAction.E_USER_ACTION_BATTLE);
			ReconnectMode = true;
			//开始重连
			VMConfig.NetworkMode = true;

			DataManager dataMgr = SimpleSingleton<DataManager>.Instance;
			FightListInfo fListInfo = dataMgr.mFightListInfo;
			proto.PbRoleInfo roleInfo = dataMgr.PlayerInfo.RoleInfo;
			// Creates the role info chain if it is missing before writing the current game's sid
			// into it, and resets FrameId to 0.
			if (fListInfo != null)
			{
				fListInfo.mMyRoleInfo = InsExt.CreateWhenNull(fListInfo.mMyRoleInfo);
				fListInfo.mMyRoleInfo.match_role = InsExt.CreateWhenNull(fListInfo.mMyRoleInfo.match_role);
				// When game_info is missing the sid is left as it was.
				if (roleInfo.game_info != null)
				{
					fListInfo.mMyRoleInfo.match_role.sid = roleInfo.game_info.cur_game.sid;
					GameConfig.SetGameSid((ushort)roleInfo.game_info.cur_game.sid);
				}
				fListInfo.FrameId = 0;
			}

			// Without game_info there is no server address to reconnect to, so the client falls
			// back to the main scene.
			if (roleInfo.game_info == null)
			{
				GotoMainScene();
				return;
			}
			ServerInfo ss = VMConfig.BattleServer;
			ss.ServerIp = roleInfo.game_info.cur_game.ip;
			ss.ServerPort = (int)roleInfo.game_info.cur_game.port;
			var curGame = roleInfo.game_info.cur_game;
			// 帧率改变的时间信息
			GameConfig.FrameTime = curGame.frame_ms * 0.001f;
			// FrameTime is seconds per frame as a float and FTime is the same value in fixed
			// point; frame_ms 66 gives 0.066.
			GameConfig.FTime = Fix.ToFix(curGame.frame_ms) / 1000;
			// The reminder comes at the AI takeover time minus its countdown, so takeover 30 and
			// countdown 10 give 20.
			SimpleSingleton<VMCache>.Instance.StopOperate_ReminderTime = (float)(Fix.ToFix(curGame.ai_takeover_time) - Fix.ToFix(curGame.ai_takeover_count_down));
			VMConfig.StopOperate_TrusteeshipTime = Fix.ToFix(curGame.ai_takeover_time);
			SimpleSingleton<VMCache>.Instance.StopOperate_TipsTime = (float)Fix.ToFix(curGame.ai_takeover_notify_long);
			// Because ReconnectMode was set above, the coming match connect leads
			// OnConnectedToMatchServer to request init info.
			ReconnectMatchServer();
		}

		private void ResourceLoadFinish(ref EventArguments e)
		{
			mResourceLoadFinish = true;
		}

		/// <summary>
		/// Stores the team member uids only when the result code is 0, but runs CheckInitInfo in
		/// every case, including a response of another type.
		/// </summary>
		private void OnGetTeamMembersInfo(IExtensible rsp)
		{
			MatchGetGroupInfoRsp rst = rsp as MatchGetGroupInfoRsp;
			if (rst != null)
			{
				if (rst.ret.ret == 0)
				{
					SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers = rst.member_uids;
				}
			}

			CheckInitInfo();
		}

		private void OnZoneConnectionStop(ref PipeMsg msg)
		{
			// Re-logs in automatically only for a logged-in session that was neither kicked off
			// nor logged out. Otherwise it shows a tip whose button schedules WaitLogin after 1
			// second.
			DataGlobal gInfo = SimpleSingleton<DataManager>.Instance.GlobalData;
			//断线需要重连
			if (gInfo.IsLoggedIn && !gInfo.IsKickedOff && !gInfo.IsLoginOut)
			{
				//开始重连
				ReLoginServer();
			}
			else
			{
				UIPanelManager.HideWaitingPanel();
				PanelTipsWithBtn btnPanel = UIPanelManager.ShowTipsWithBtn(ExtensionMethods.GetStringById(6004));
				btnPanel.BtnCallback = () =>
				{
					GlobalLogic.gGlobalTimer.SetTimeout(WaitLogin, 1f);
				};
			}
		}

		/// <summary>
		/// Starts the timed login loop. If a LoginServer handler is already on the global timer, a
		/// loop is running, so the call returns early. Otherwise it disposes the zone network
		/// manager and sets HaveSendDisconnetedZoneMsg so OnConnectedServer sends the login request
		/// again. It then clears cached commands, resets the timer and attempt counter, and shows
		/// the waiting panel.
		/// </summary>
		public void ReLoginServer()
		{
			if (GlobalLogic.gGlobalTimer.HaveUpdateHandler(LoginServer))
				return;
			if (SimpleSingleton<NetworkManager>.HasInstance())
			{
				SimpleSingleton<NetworkManager>.Instance.Dispose(false);
			}
			ReconnectMode = true;
			GameConfig.HaveSendDisconnetedZoneMsg = true;
			NetworkManagerSend.Instance.ClearCmdCache();
			SimpleSingleton<DataManager>.Instance.GlobalData.IsSilentLogin = true;
			mTimeHelper = 0;
			mReconnectCount = 0;
			GlobalLogic.gGlobalTimer.AddUpdateHandler(LoginServer);
			int status = 2;
			UIPanelManager.ShowWaitingPanel(status, null, false, -1f, 11010);
		}

		//连接网关失败
		private void NetworkZoneError(ref PipeMsg msg)
		{
		}

		/// <summary>
		/// Timer update handler, given elapsed time t. Each time the accumulated time reaches
		/// RECONNECTION_INTERVAL and attempts remain, it resets the time, tries a login and counts
		/// the attempt. With an interval of 3 and 1-second ticks, attempts happen at 3, 6 and 9
		/// seconds. OnConnectedServer or ConnectFail removes it from the timer.
		/// </summary>
		private bool LoginServer(float t)
		{
			mTimeHelper += t;
			if (mTimeHelper >= GameConfig.RECONNECTION_INTERVAL && mReconnectCount < RECONNECT_MAX_COUNT)
			{
				mTimeHelper = 0;
				SimpleSingleton<NetworkManager>.Instance.LoginServer();
				TryReconnectTimes();
			}
			return false;
		}

		// 获取游戏启始信息
		private void OnGetInitInfo(IExtensible rspt)
		{
			var gInfo = SimpleSingleton<DataManager>.Instance.GlobalData;
			// Team state is reset before any status check, so both the offline branch and the
			// networked branch start with an empty member list.
			PlayerPrefs.SetInt("TeamerCount", 0);
			gInfo.TeamerMaxCount = 0;
			SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers.Clear();
			int sceneName = gInfo.CurSceneName;

			// In scene 2 with network mode off, the response is not read. InBattle with GAMING
			// only sets the user action state.
			if (!VMConfig.NetworkMode && sceneName == 2)
			{
				//表面上是单机状态，其实是在血战里
				InBattle((uint)EGameStatus.E_GAME_STATUS_GAMING);
				return;
			}

			// Keeps the response for CheckInitInfo and copies the reward mode and the KCP/UDP
			// transport settings into the battle server config.
			GameGetInitInfoRsp rsp = rspt as GameGetInitInfoRsp;
			mInitInfo = rsp;
			var ri = SimpleSingleton<DataManager>.Instance.GlobalData;
			ri.mRewardMode = (rsp.is_reward_punish_star) ? ERewardMode.Normal : ERewardMode.NotAddStar;
			var ss = VMConfig.BattleServer;
			ss.KcpMtu = rsp.kcp_mtu;
			ss.KcpRto = rsp.kcp_rto;
			ss.UseReliableUdp = rsp.use_reliable_udp;
			CheckInitInfo();
		}

		/// <summary>
		/// Routes on the stored init info. Missing info or an END or NOT_EXIST status goes to the
		/// main scene. Otherwise it marks the operation tips as shown, stores the universal game
		/// id, and lets the current scene choose between rebuilding out-of-battle state and
		/// resuming in battle.
		/// </summary>
		private void CheckInitInfo()
		{
			if (mInitInfo != null && GameMarker.Instance != null)
			{
				GameMarker.Instance.AddLogInfo("CheckInitInfo  = " + mInitInfo.game_status);
			}
			if (mInitInfo == null || mInitInfo.game_status == (int)EGameStatus.E_GAME_STATUS_END || mInitInfo.game_status == (int)EGameStatus.E_GAME_STATUS_NOT_EXIST)
			{
				GotoMainScene();
				return;
			}

			PanelOperationTipModel model = SimpleSingleton<DataManager>.Instance.OperationTipData;
			if (model != null)
			{
				model.HaveShowOperationTips = true;
				model.Clear();
			}
			DataGlobal dg = SimpleSingleton<DataManager>.Instance.GlobalData;
			int sceneName = dg.CurSceneName;
			dg.mUniGameID = mInitInfo.game_universal_id;
			switch (sceneName)
			{
				case 0: //login 
				case 1: //prepare
					OutBattle(mInitInfo);
					break;
				case 2: //battle
					InBattle(mInitInfo.game_status);
					break;
				default:
					GotoMainScene();
					break;
			}
		}

		/// <summary>
		/// Only LOADING and END act. LOADING leaves reconnect mode and reports load completion to
		/// the match server only if mResourceLoadFinish is already set; END goes to the main scene.
		/// GAMING and other statuses leave things as they are.
		/// </summary>
		private void InBattle(uint status)
		{
			EGameStatus gameStatus = (EGameStatus)status;
			SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(EUserAction.E_USER_ACTION_BATTLE);
			switch (gameStatus)
			{
				case EGameStatus.E_GAME_STATUS_LOADING:
					//正在重连中，loadscene可能需要好几秒，loadfinish事件一直无法被emmit,loadPorress
					ReconnectMode = false;
					if (mResourceLoadFinish)
					{
						GameNotifyLoadFinish notify = new GameNotifyLoadFinish();
						SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd(E_NetMatchCmd.GAME_LOAD_FINISH, notify);
					}
					break;
				case EGameStatus.E_GAME_STATUS_GAMING:
					break;
				case EGameStatus.E_GAME_STATUS_END:
					GotoMainScene();
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Rebuilds game and player data, hides the waiting panel and records the status on the
		/// fight list, then opens the panel or scene for that status. GAMING is the only branch
		/// that keeps ReconnectMode true while loading the battle scene. Unknown statuses go to the
		/// main scene.
		/// </summary>
		private void OutBattle(GameGetInitInfoRsp initInfo)
		{
			InitData(initInfo);
			UIPanelManager.HideWaitingPanel();

			EGameStatus staus = (EGameStatus)initInfo.game_status;
			SimpleSingleton<DataManager>.Instance.mFightListInfo.mGameStatus = staus;

			switch (staus)
			{
				case EGameStatus.E_GAME_STATUS_PREPARE:
					ReconnectMode = false;
					LoadPreparePanel(initInfo);
					break;
				case EGameStatus.E_GAME_STATUS_SELECT_KING:
					ReconnectMode = false;
					LoadSelectPanel(initInfo, staus);
					break;
				case EGameStatus.E_GAME_STATUS_SELECT_HERO:
				case EGameStatus.E_GAME_STATUS_SELECT_CARD:
					ReconnectMode = false;
					LoadSelectPanel(initInfo, staus);
					break;
				case EGameStatus.E_GAME_STATUS_LOADING:
					ReconnectMode = false;
					LoadBattleScene(initInfo.role_list);
					break;
				case EGameStatus.E_GAME_STATUS_GAMING:
					LoadBattleScene(initInfo.role_list);
					break;
				default:
					GotoMainScene();
					break;
			}
		}

		/// <summary>
		/// Common exit to the main scene. It flushes FPS statistics if sampling is on, stops the
		/// stall watchdog, drops the match connection, clears cached data, closes the progress and
		/// waiting panels and leaves reconnect mode.
		/// </summary>
		public void GotoMainScene()
		{
			if (PerformanceStatistic.sampleFps)
			{
				GameLogic.Instance.StopStatistics();
				GameLogic.Instance.SendFPSStatisticToServer();
			}

			StopCheckCurFrame();
			if (SimpleSingleton<NetworkManagerMatch>.HasInstance())
			{
				SimpleSingleton<NetworkManagerMatch>.Instance.Dispose(false, true);
			}
			SimpleSingleton<DataManager>.Instance.Clear();
			PanelEvents.notifier.DispatchCmd("PANEL_CLOSE_PROGRESS");
			UIPanelManager.HideWaitingPanel();
			UIPanelManager.HideLoadProgressPanel();
			ReconnectMode = false;
			DataGlobal gInfo = SimpleSingleton<DataManager>.Instance.GlobalData;
			// CurSceneName is read after DataManager.Clear, so the branch uses whatever value it
			// holds afterwards. Scenes 2 and 3 load the main scene and close the load-battle
			// panel. Scene 1 restores the team or main view. Other scenes get nothing more.
			switch (gInfo.CurSceneName)
			{
				case 2:
				case 3:
					gInfo.CurLoginScenePanelID = ECurLoginSceneState.MAIN_VIEW;
					gInfo.CurGameID = 0;
					SimpleSingleton<GlobalFunction>.Instance.GotoMainScene(2, true, true);
					PanelLoadBattleView panel = UIPanelManager.GetPanel(UI_PANEL_NAME.PANEL_LOAD_BATTLE_VIEW) as PanelLoadBattleView;
					if (panel != null)
					{
						if (panel.IsOpen())
							UIPanelManager.HidePanelByTypeFromStack(panel, true);
					}
					break;
				case 1:
					// 链接到mainscene的时候重新开头提示
					if (SimpleSingleton<DataManager>.Instance.GlobalData.IsTeamMode())
					{
						UIPanelManager.HideAllPanel(false);
						PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_CREATE_GROUNP_OPEN);
					}
					else if (UIPanelManager.IsOpen(UI_PANEL_NAME.PANEL_CREATE_MY_GROUNP_VIEW))
					{
						UIPanelManager.ShowPanel(UI_PANEL_NAME.PANEL_MAIN_VIEW);
					}
					SimpleSingleton<MainViewTipsLogic>.Instance.ExcuteNextStep();
					break;
			}
		}

		private void LoadPreparePanel(GameGetInitInfoRsp initInfo)
		{
			// Returns early when already in a battle scene or already in the prepare state, so
			// repeated init info does not reopen the panel.
			if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInBattleScene())
				return;
			var ri = SimpleSingleton<DataManager>.Instance.GlobalData;
			uint sceneName = ri.CurGameState;
			if (sceneName == (uint)EGameStatus.E_GAME_STATUS_PREPARE)
				return;
			//断网重连，直接到准备进入游戏界面，英雄选择注释：返回英雄选择状态，无时限，不显示倒计时，点击 EnterGame 按钮后，开始ingame 倒计时
			SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(EUserAction.E_USER_ACTION_BATTLE);
			SimpleSingleton<DataManager>.Instance.GlobalData.MatchSuccessTime = initInfo.enter_status_time;
			PanelReadyToEnterGameView panel = UIPanelManager.GetPanel(UI_PANEL_NAME.PANEL_READY_TO_ENTER_GAME_VIEW) as PanelReadyToEnterGameView;
			if (panel == null || !panel.IsOpen())
			{
				PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_OPEN_READY_ENTER_GAME);
			}
			// The panel is fetched again because the dispatch above may have created it. Each
			// role's prepared flag is then replayed onto it.
			panel = UIPanelManager.GetPanel(UI_PANEL_NAME.PANEL_READY_TO_ENTER_GAME_VIEW) as PanelReadyToEnterGameView;
			for (int i = 0; i < initInfo.role_list.Count; i++)
			{
				var packet = initInfo.role_list[i].battle_game_role;
				panel.OnPlayerReady(packet.uid, packet.prepared);
			}
		}

		/// <summary>
		/// status 当前
		///		GameStatusReady,        // 已经开始但是未就绪
		///		GameStatusBeforePick,   // 已经知道对方英雄，可以选择了
		///		GameStatusKingPick,     // 战王选择界面
		///		GameStatusNormalPick,   // 英雄选择界面
		/// </summary>
		private void LoadSelectPanel(GameGetInitInfoRsp initInfo, EGameStatus status)
		{
			UIPanelManager.HideAllPanel(false);
			DataGlobal gInfo = SimpleSingleton<DataManager>.Instance.GlobalData;
			gInfo.IsInMatching = true;
			VMConfig.NetworkMode = true;
			PanelEvents.notifier.DispatchCmd(PanelEvents.PANLE_OPEN_SELECT_HERO, false);
			GameLogic.Instance.mUILogic.mHeroSelect.SetLastSelectHero();
			// cdTime is the value from GetCdTimeByServerTime plus one, floored at 0, and is
			// subtracted from the phase length; a phase of 30 with cdTime 10 leaves 20. A status
			// other than the three listed keeps remainTime at 0.
			DateTime time = TimeUtil.GetTime(initInfo.enter_status_time);
			int cdTime = TimeUtil.GetCdTimeByServerTime(time) + 1;
			if (cdTime < 0)
			{
				cdTime = 0;
			}
			int remainTime = 0;
			if (status == EGameStatus.E_GAME_STATUS_SELECT_CARD)
			{
				remainTime = E_ConstantValue.GetIntValue((int)E_Constant.GAME_STATUS_BEFORE_PICK_TIME) - cdTime;
			}
			else if (status == EGameStatus.E_GAME_STATUS_SELECT_HERO)
			{
				remainTime = GameConfig.GAME_SELECT_HERO_CD - cdTime;
			}
			else if (status == EGameStatus.E_GAME_STATUS_SELECT_KING)
			{
				remainTime = GameConfig.GAME_SELECT_KING_TIME - cdTime;
			}
			GameLogic.Instance.mUILogic.mHeroSelect.SetCdTime(remainTime);
			ReconnectMode = false;
		}

		/// <summary>
		/// Seeds the random generator from the game's secret number and copies the game id and
		/// mode. Player count, mode type, battle scene name and player data are set only when the
		/// mode exists in the X_GameMode table.
		/// </summary>
		private void InitData(GameGetInitInfoRsp initInfo)
		{
			DataManager dataMgr = SimpleSingleton<DataManager>.Instance;
			DataGlobal gInfo = dataMgr.GlobalData;
			VMConfig.RandomSeed = (int)dataMgr.PlayerInfo.RoleInfo.game_info.cur_game.secret_num;
			gInfo.CurGameID = dataMgr.PlayerInfo.RoleInfo.game_info.cur_game.game_id;
			gInfo.GameMode = initInfo.game_mode;
			int gameMode = (int)gInfo.GameMode;
			X_GameMode.Data.Values gConfig;
			if (X_GameMode.Data.map.TryGetValue(gameMode, out gConfig))
			{
				gInfo.FriendlyArmyCount = gConfig.palyer_num;
				gInfo.CurSceneModeType = gConfig.mode;
				SimpleSingleton<GlobalFunction>.Instance.SetBattleSceneName(gConfig.mode);
				CreatPlayerData(initInfo.role_list);
			}
		}

		/// <summary>
		/// Splits each record into its full role and battle role, keeping their order. The full
		/// roles go to the fight list with the local uid, and the battle roles are passed on as a
		/// load notification.
		/// </summary>
		private void CreatPlayerData(List<GameRecordRole> gameRoleInfos)
		{
			FightListInfo fighter = SimpleSingleton<DataManager>.Instance.mFightListInfo;
			List<proto.PbFullGameRole> fullRoleList = new List<PbFullGameRole>();
			List<proto.PbBattleGameRole> battleRoleList = new List<PbBattleGameRole>();
			for (int i = 0, imax = gameRoleInfos.Count; i < imax; ++i)
			{
				var game_role = gameRoleInfos[i];
				PbBattleGameRole battleRole = game_role.battle_game_role;
				fullRoleList.Add(game_role.full_role);
				battleRoleList.Add(battleRole);
			}
			fighter.SetData(fullRoleList, GameConfig.uid);
			SimpleSingleton<DataManager>.Instance.mFightListInfo.RecvLoadNotification(battleRoleList);
		}

		/// <summary>
		/// A role with hero_id 0 returns before any state changes, so no scene load starts unless
		/// every role has a hero id. Otherwise it clears the resource-loaded flag for InBattle and
		/// defers the scene load by 1 on the global timer.
		/// </summary>
		private void LoadBattleScene(List<GameRecordRole> gameRecordRole)
		{
			List<PbBattleGameRole> roleList = new List<proto.PbBattleGameRole>();
			for (int i = 0, imax = gameRecordRole.Count; i < imax; ++i)
			{
				var record = gameRecordRole[i];
				roleList.Add(record.battle_game_role);
				if (record.battle_game_role.hero_id == 0)
				{
					return;
				}
			}
			mResourceLoadFinish = false;
			SimpleSingleton<GlobalFunction>.Instance.LogPlayerInfoToServer(roleList);
			GlobalLogic.gGlobalTimer.SetTimeout(load, 1);
		}

		void load(TimeoutInfo f)
		{
			SimpleSingleton<GlobalFunction>.Instance.LoadBattleScene(SimpleSingleton<DataManager>.Instance.GlobalData.MapName);
		}

		/// <summary>
		/// Arms the stall watchdog on each match connect. In reconnect mode it also queues
		/// SHOW_WAITINGPANEL on the async pipe, turns off preliminary display and requests the game
		/// init info.
		/// </summary>
		private void OnConnectedToMatchServer(ref PipeMsg e)
		{
			if (GameMarker.Instance != null)
			{
				GameMarker.Instance.AddLogInfo("OnConnectedToMatchServer mReconnectMode = " + mReconnectMode);
			}
			GameConfig.HaveSendDisconnetedMatchMsg = false;
			 
			beginCheck = true;
			if (mReconnectMode)
			{
				var asyncPipe = SimpleSingleton<VMCache>.Instance.EventPipeToKernal;
				if (asyncPipe != null)
				{
					asyncPipe.AddCmd(AsyncEventPipe.SHOW_WAITINGPANEL);
					asyncPipe.DispatchAllCmd();
				}
				VMConfig.PreliminaryDisplay = false;
				RequestBattleDate();
			}
		}

		/// <summary>
		/// A lost match connection re-enters reconnect mode and reconnects at once, with no delay
		/// or attempt limit in this path.
		/// </summary>
		private void OnConnectedMatchServerFail(ref PipeMsg e)
		{
			mReconnectMode = true;
			ReconnectMatchServer();
		}

		/// <summary>
		/// Drops any existing match connection, sends command 1 through the async pipe, then starts
		/// a new match login.
		/// </summary>
		private void ReconnectMatchServer()
		{
			if (GameMarker.Instance != null)
			{
				GameMarker.Instance.AddLogInfo("ReconnectMatchServer ");
			}

			if (SimpleSingleton<NetworkManagerMatch>.HasInstance())
			{
				SimpleSingleton<NetworkManagerMatch>.Instance.Dispose(false, true);
			}
			var asyncPipe = SimpleSingleton<VMCache>.Instance.EventPipeToKernal;
			if (asyncPipe != null)
			{
				asyncPipe.AddCmd(1, null);
				asyncPipe.DispatchAllCmd();
			}
			SimpleSingleton<NetworkManagerMatch>.Instance.LoginServer();
		}

		/// <summary>
		/// Sends the current game's secret number in the request and puts the game's sid in the
		/// match header before sending.
		/// </summary>
		private void RequestBattleDate()
		{
			GameGetInitInfoReq req = new GameGetInitInfoReq();
			var cg = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.game_info.cur_game;
			req.secret_num = cg.secret_num;
			NetworkManagerMatch mgr = NetworkManagerMatch.Instance;
			mgr.GetHead().sid = (short)cg.sid;
			mgr.SendCmd((ushort)E_NetMatchCmd.GAME_GET_INIT_INFO, req);
		}

		private void OnConnectedServer(ref PipeMsg msg)
		{

			// After a disconnect, the login request is sent once and the flag is cleared first.
			// Removing LoginServer below ends the retry loop.
			if (GameConfig.HaveSendDisconnetedZoneMsg)
			{
				GameConfig.HaveSendDisconnetedZoneMsg = false;
				GameLogic.Instance.mGameLogin.SendLoginReq();
			}

			UIPanelManager.HideWaitingPanel();
			if (VMConfig.GuideMode)
			{
				ReconnectMode = false;
			}
			GlobalLogic.gGlobalTimer.RemoveUpdateHandler(LoginServer);
		}

		/// <summary>
		/// Shows the waiting panel only outside scene 2, then makes a single zone login attempt.
		/// </summary>
		private void WaitLogin(TimeoutInfo t)
		{
			if (SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneName != 2)
			{
				int status = 2;
				UIPanelManager.ShowWaitingPanel(status, null, false, -1f, 11010);
			}
			SimpleSingleton<NetworkManager>.Instance.LoginServer();
		}

		private void OnConnectedFail(ref PipeMsg msg)
		{
			UIPanelManager.bInLoginState = false;
			// A manual retry prompt appears only when the user is not logged in; otherwise this
			// handler only resets bInLoginState.
			if (!SimpleSingleton<DataManager>.Instance.GlobalData.IsLoggedIn)
			{
				UIPanelManager.HideWaitingPanel();
				PanelTipsWithBtn btnPanel = UIPanelManager.ShowTipsWithBtn(ExtensionMethods.GetStringById(6004));
				btnPanel.BtnCallback = () => { GlobalLogic.gGlobalTimer.SetTimeout(WaitLogin, 1f); };
			}
		}
		/// <summary>
		/// Counts the attempt and updates the waiting panel text with the count and the maximum,
		/// for example 3 and 7. At the maximum it calls ConnectFail, which stops the loop.
		/// </summary>
		private void TryReconnectTimes()
		{
			mReconnectCount++;
			var note = ExtensionMethods.GetStringById(6001, new string[] { mReconnectCount.ToString(), RECONNECT_MAX_COUNT.ToString() });
			PanelWaitingView panel = UIPanelManager.GetPanel(UI_PANEL_NAME.PANEL_WAITING_VIEW) as PanelWaitingView;
			if (panel != null)
			{
				panel.ReSetNote(note);
			}
			if (mReconnectCount >= RECONNECT_MAX_COUNT)
			{
				ConnectFail();
			}
		}


		private void GoToLoginScene()
		{
			GameLogic.Instance.QuitGame();
		}

		private void HaveErrorGoToMainScene(int type, BinaryReader a)
		{
			// Async pipe handler that ignores other event types.
			if (type != AsyncEventPipe.HAVE_ERROR_GOTO_MAIN_SCENE)
				return;

			GotoMainScene();
		}

		/// <summary>
		/// When the pipe reports CLOSE_WAITINGPANEL, it restores preliminary display (off during a
		/// battle guide, otherwise per the function switch) and clears queued life-bar numbers. It
		/// then hides the waiting panel, asks the server for the game status, and resets the
		/// attempt counter and reconnect mode.
		/// </summary>
		private void CloseWaitingPanel(int type, BinaryReader a)
		{
			if (type != AsyncEventPipe.CLOSE_WAITINGPANEL)
				return;

			if (SimpleSingleton<GuideManager>.HasInstance() && SimpleSingleton<GuideManager>.Instance.IsInBattleGuide)
			{
				VMConfig.PreliminaryDisplay = false;
			}
			else
			{
				VMConfig.PreliminaryDisplay = FuncOpenUtils.IsOpen(E_BlockFuncion.PRE_DISPLAY);
			}
			XFragmentList<ViewEntity> mList = SimpleSingleton<VMCache>.Instance.ViewData.mViewEntitiesList;

			for (int i = 0, imax = mList.Count; i < imax; ++i)
			{
				ViewEntity mEntity = mList[i];
				if (null != mEntity && null != mEntity.Desc && null != mEntity.Desc.mLifeBar)
				{
					mEntity.Desc.mLifeBar.ForceCleanNumberQueue();
				}
			}

			UIPanelManager.HideWaitingPanel();


			GetGameStatus();

			mReconnectCount = 0;

			ReconnectMode = false;
		}

		/// <summary>
		/// Sets the wait flag before sending; OnGetKingStatus clears it.
		/// </summary>
		public void GetKingStatus()
		{
			SimpleSingleton<DataManager>.Instance.mFightListInfo.mWaitForKingStatus = true;
			GameStatusKingReq req = new GameStatusKingReq();
			SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd((ushort)E_NetMatchCmd.GAME_STATUS_KING_REQ, req);
		}

		private void OnGetKingStatus(IExtensible rsp)
		{
			FightListInfo fListInfo = SimpleSingleton<DataManager>.Instance.mFightListInfo;
			fListInfo.mWaitForKingStatus = false;
			GameStatusKingRsp rst = rsp as GameStatusKingRsp;
			// Marks each hero found by sid as chosen king (1) or not (2). Sids without a hero
			// record are skipped.
			for (int i = 0, imax = rst.results.Count; i < imax; ++i)
			{
				var result = rst.results[i];
				FightListInfo.HeroInfoRecord info = fListInfo.FindHeroInfo((uint)result.sid);
				if (info != null)
				{
					if (result.is_select)
					{
						info.mBattleGameoRole.select_king_flag = 1;
					}
					else
					{
						info.mBattleGameoRole.select_king_flag = 2;
					}
				}
			}
			GameLogic.Instance.mUILogic.mHeroSelect.SetKingSelect();
		}

		public void GetGameStatus()
		{
			GameStatusCheckReq req = new GameStatusCheckReq();
			SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd((ushort)E_NetMatchCmd.GAME_STATUS_CHECK_REQ, req);
		}

		/// <summary>
		/// NOT_EXIST goes to the main scene and LOADING or GAMING starts the game. Other statuses,
		/// or a response of another type, do nothing.
		/// </summary>
		private void OnGetGameStatus(IExtensible rspt)
		{
			GameStatusCheckRsp rsp = rspt as GameStatusCheckRsp;
			if (rsp != null)
			{
				switch ((EGameStatus)rsp.game_status)
				{
					case EGameStatus.E_GAME_STATUS_NOT_EXIST:
						GotoMainScene();
						break;
					case EGameStatus.E_GAME_STATUS_LOADING:
					case EGameStatus.E_GAME_STATUS_GAMING:
						BeginGame();
						break;
				}
			}
		}

		private void BeginGame()
		{
			UIPanelManager.HideWaitingPanel();
			ReconnectMode = false;
			GameLogic.Instance.SceneChangeLogic.OnGameBegin(null);
		}

		/// <summary>
		/// Ends the retry loop and shows a top-canvas tip. Its button resets the counter and starts
		/// a new ReLoginServer cycle.
		/// </summary>
		private void ConnectFail()
		{
			GlobalLogic.gGlobalTimer.RemoveUpdateHandler(LoginServer);
			UIPanelManager.HideWaitingPanel();
			PanelTipsWithBtn.TipParams tips = new PanelTipsWithBtn.TipParams();
			tips.PanelType = 0;
			tips.BtnTips = ExtensionMethods.GetStringById(6007);
			string noteContent = ExtensionMethods.GetStringById(6004);
			tips.NoteContent = noteContent;
			PanelTipsWithBtn panel = UIPanelManager.ShowTipsWithBtnInTopCanvas(tips);
			panel.BtnCallback = () =>
			{
				mReconnectCount = 0;
				ReLoginServer();
			};
		}

		private void BackToFrontOverTime(ref EventArguments e)
		{
			SimpleSingleton<GlobalFunction>.Instance.ReLoginBackgroundToFront(true);
		}

	}


	/// <summary>
	/// Loads per-file sprite-name maps from .bytes files in the persistent path on first request
	/// and caches them in a static map. A missing file returns null and is not cached, so it is
	/// checked again on the next call.
	/// </summary>
	[System.Serializable]
	public class SpriteName2Atlas
	{
		private static string mAtPath = string.Empty;
		[SerializeField]
		private static XDictionary<string, XDictionary<string, List<string>>> sMap = new XDictionary<string, XDictionary<string, List<string>>>(64);

		public SpriteName2Atlas()
		{
		}

		public static XDictionary<string, List<string>> GetInfo(string fileName)
		{
			if (sMap.ContainsKey(fileName))
			{
				return sMap[fileName];
			}
			mAtPath = string.Format("{0}/{1}.bytes", DirTool.PersistantPath, fileName);
			if (System.IO.File.Exists(mAtPath))
			{
				var map = SerializeTool.ReadData<XDictionary<string, List<string>>>(mAtPath);
				sMap.Add(fileName, map);
				return sMap[fileName];
			}
			else
				return null;
		}

	}


	/// <summary>
	/// Maps between client logic team ids and server origin team ids using the hero records. The
	/// first matching record wins, and an id with no match, or no hero info, is returned unchanged.
	/// </summary>
	public class TeamUtils
	{
		public TeamUtils()
		{
		}

		public static int GetServerTeamID(int clientTeamID)
		{
			if (VMConfig.HeroInfo != null)
			{
				var records = VMConfig.HeroInfo.VecRecord;
				for (int i = 0, imax = records.Count; i < imax; ++i)
				{
					var record = records[i];
					if (record.LogicTeamID == clientTeamID)
					{
						return record.OriginTeamID;
					}
				}
			}

			return clientTeamID;
		}

		public static int GetClientTeamID(int serverTeamID)
		{
			if (VMConfig.HeroInfo != null)
			{
				var records = VMConfig.HeroInfo.VecRecord;
				for (int i = 0, imax = records.Count; i < imax; ++i)
				{
					var record = records[i];
					if (record.OriginTeamID == serverTeamID)
					{
						return record.LogicTeamID;
					}
				}
				return serverTeamID;
			}
			else
			{
				return serverTeamID;
			}
		}
	}

}
