/*
 * Drives the main lobby panel's logic: it opens the main view, and it reacts to server messages
 * about matchmaking, team matches, cancellations and user-data sync. It also runs two countdowns,
 * one for the daily first win and one for the next free hero. InitEvent registers each handler
 * once and keeps the delegate in a field, so RemoveEvents and Dispose can unregister the same
 * instance. While matching, a global-timer handler polls the server for match state. A found match
 * fills the shared DataGlobal and battle-server config from the notice before connecting. The
 * shared state is the DataGlobal in dg plus several DataManager singletons.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using ProtoBuf;
using proto;
using TBL;
using X_GameMode = TBL.X_GameMode;
using X_Hero = TBL.X_Hero;

namespace DRALEBEX
{
    public class PanelMainLogic : BasePanelLogic
    {
        float time = 0;
        /// <summary>
        /// Mode value taken from the PANEL_MAIN_OPEN event argument in OnOpen; it is passed to the
        /// view as its only show parameter in Active.
        /// </summary>
        private int mLastMode;
        /// <summary>
        /// Seconds left on the daily first win countdown; it is counted down in whole seconds by
        /// UpdateDailyFirstWinTime and never goes below zero.
        /// </summary>
        int DailyWinTime = 0;
        /// <summary>
        /// Seconds left until the next free hero refresh, decremented once per elapsed second by
        /// UpdateFreeGeroNextTime.
        /// </summary>
        uint FreeHeroNextTime = 0;
        /// <summary>
        /// Realtime timestamp of the last first win countdown tick, used to measure how much time
        /// has passed between updates.
        /// </summary>
        float CurCdTime = 0f;
        float CurFreeHeroTime = 0;
        /// <summary>
        /// True while the first win countdown handler is running; OnOpen checks it so that
        /// reopening the panel does not restart a running countdown.
        /// </summary>
        bool isInUpdateTime = false;
        bool isInUpdateFreeHeroTime = false;

        /// <summary>
        /// Time accumulated toward the next match state poll; it is reset to zero each time a
        /// request is sent.
        /// </summary>
        private float mTimeHelper = 0f;

        /// <summary>
        /// Each handler field below doubles as a registration marker: non-null means the delegate
        /// is registered, which makes InitEvent and RemoveEvents repeatable.
        /// </summary>
        private Notifier.Eventhandler mOnOpen = null;
        private Notifier.Eventhandler mUpdatePlayerInfo = null;
        private System.Action<IExtensible> mOnClientSyncUserData = null;
        private System.Action<IExtensible> mOnMatchRsp = null;
        private System.Action<IExtensible> mOnMatchNotify = null;
        private System.Action<IExtensible> mOnTeamMatchRsp = null;
        private System.Action<IExtensible> mOnTeamLeaderQuitNotify = null;
        private System.Action<IExtensible> mOnCheckMatchState = null;
        private System.Action<IExtensible> mTeamerCancelMatchNotify = null;
        private System.Action<IExtensible> mOnTeamerCancelMatchNotify = null;
        private System.Action<IExtensible> mOnClientPushGetCompensation = null;
        private AsyncMsgPipe.Handler mOnConnectToMatchFailed = null;
        private AsyncMsgPipe.Handler mOnConnectToMatchSuc = null;
        private AsyncMsgPipe.Handler mOnConnectedToMatchServer = null;
        /// <summary>
        /// Non-null only while the match state poll is registered on GlobalLogic.gGlobalTimer.
        /// </summary>
        private Func<float, bool> mCheckMatchingState = null;

        /// <summary>
        /// Captured once when the object is built and set to null in Dispose, so the handlers below
        /// must not run after disposal.
        /// </summary>
        private DataGlobal dg = SimpleSingleton<DataManager>.Instance.GlobalData;
        /// <summary>
        /// Set when a match is found, together with ConnectToBattleMaxTryTime (30), on the main
        /// logic instance reached through GameLogic.
        /// </summary>
        public DateTime ConnectToBattleServerTime;
        public int ConnectToBattleMaxTryTime;

        //刷新自己获得资格的时间
        private Func<float, bool> mUpdateDailyFirstWinTime = null;
        private Func<float, bool> mUpdateFreeHeroNextTime = null;

        /// <summary>
        /// Makes Dispose run its teardown at most once.
        /// </summary>
        private bool mDisposed = false;

        public PanelMainLogic() { }

        /// <summary>
        /// Shows the main view with mLastMode and binds it back to this logic. Background music is
        /// started only if the global flag says it is not already playing. A social info refresh is
        /// then requested. The final call passes the full poll interval, so mTimeHelper reaches the
        /// threshold at once and one match state request goes out right away.
        /// </summary>
        public override void Active()
        {
            object[] param = new object[] { 
            mLastMode 
            };

            mView = UIPanelManager.ShowPanel("PanelMainView", param);
            mView.mLogic = this;

            GlobalFunction.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);

            if (!dg.IsPlayMainViewBgMusic)
            {
                MAudioManager.Instance.Play(300053, GameLogic.Instance.transform, null);
                dg.IsPlayMainViewBgMusic = true;
            }
            
            //刷新社交数据
            GetSocialInfoReq req = new GetSocialInfoReq();
            NetworkManager.Instance.SendCmd(E_NetZoneCmd.GET_SOCIAL_INFO_REQ, req);

            CheckMatchingState(GameConfig.CHECK_MATCHING_STATE_INTERVAL_TIME);
        }

        /// <summary>
        /// Registers notifier events, zone bridge message handlers and the CONNECTED_MATCH pipe
        /// message. Each block checks its field first, so calling this again does not add a second
        /// copy of any delegate.
        /// </summary>
        public override void InitEvent()
        {
            Notifier notifier = PanelEvents.notifier;
            BridgeZone bridge = BridgeZone.Instance;
            AsyncMsgPipe msg = E_NetMsg.sPipe;

            if (mOnOpen == null)
            {
                mOnOpen = OnOpen;
                notifier.Regist("PANEL_MAIN_OPEN", mOnOpen);
            }

            if (mUpdatePlayerInfo == null)
            {
                mUpdatePlayerInfo = UpdatePlayerInfo;
                notifier.Regist("UPDATE_PLAYER_INFO", mUpdatePlayerInfo);
            }

            if (mOnClientSyncUserData == null)
            {
                mOnClientSyncUserData = OnClientSyncUserData;
                bridge.Regist(12292u, mOnClientSyncUserData);
            }

            if (mOnClientPushGetCompensation == null)
            {
                mOnClientPushGetCompensation = OnClientPushGetCompensation;
                bridge.Regist(12310u, mOnClientPushGetCompensation);
            }

            if (mOnMatchRsp == null)
            {
                mOnMatchRsp = OnMatchRsp;
                bridge.Regist(131329u, mOnMatchRsp);
            }

            if (mOnMatchNotify == null)
            {
                mOnMatchNotify = OnMatchNotify;
                bridge.Regist(12288u, mOnMatchNotify);
            }

            if (mOnTeamMatchRsp == null)
            {
                mOnTeamMatchRsp = OnTeamMatchRsp;
                bridge.Regist(12298u, mOnTeamMatchRsp);
            }

            if(mOnTeamLeaderQuitNotify == null)
            {
                mOnTeamLeaderQuitNotify = OnTeamLeaderQuitNotify;
                bridge.Regist(12297u, mOnTeamLeaderQuitNotify);
            }

            if(mOnCheckMatchState == null)
            {
                mOnCheckMatchState = OnCheckMatchState;
                bridge.Regist(393219u, mOnCheckMatchState);
            }

            if(mOnTeamerCancelMatchNotify == null)
            {
                mOnTeamerCancelMatchNotify = OnTeamerCancelMatchNotify;
                bridge.Regist(12302u, mOnTeamerCancelMatchNotify);
            }



            if (mOnConnectToMatchSuc == null)
            {
                // A successful match server connection only stops the match state poll;
                // StopCheckMatchingStateUpdater does nothing else.
                mOnConnectToMatchSuc = StopCheckMatchingStateUpdater;
                msg.Regist("CONNECTED_MATCH", mOnConnectToMatchSuc);
            }
        }

        /// <summary>
        /// Mirrors InitEvent: each registered delegate is removed with the same key and instance,
        /// and its field is nulled so InitEvent can register it again later.
        /// </summary>
        private void RemoveEvents()
        {
            Notifier notifier = PanelEvents.notifier;
            BridgeZone bridge = BridgeZone.Instance;
            AsyncMsgPipe msg = E_NetMsg.sPipe;

            if (mOnOpen != null)
            {
                notifier.Remove("PANEL_MAIN_OPEN", mOnOpen);
                mOnOpen = null;
            }

            if (mUpdatePlayerInfo != null)
            {
                notifier.Remove("UPDATE_PLAYER_INFO", mUpdatePlayerInfo);
                mUpdatePlayerInfo = null;
            }

            if (mOnClientSyncUserData != null)
            {
                bridge.Remove(12292u, mOnClientSyncUserData);
                mOnClientSyncUserData = null;
            }

            if (mOnMatchRsp != null)
            {
                bridge.Remove(131329u, mOnMatchRsp);
                mOnMatchRsp = null;
            }
            
            if (mOnMatchNotify != null)
            {
                bridge.Remove(12288u, mOnMatchNotify);
                mOnMatchNotify = null;
            }

            if (mOnTeamMatchRsp != null)
            {
                bridge.Remove(12298u, mOnTeamMatchRsp);
                mOnTeamMatchRsp = null;
            }

            if (mOnTeamLeaderQuitNotify != null)
            {
                bridge.Remove(12297u, mOnTeamLeaderQuitNotify);
                mOnTeamLeaderQuitNotify = null;
            }

            if(mOnCheckMatchState != null)
            {
                bridge.Remove(393219u, mOnCheckMatchState);
                mOnCheckMatchState = null;
            }

            if (mOnClientPushGetCompensation != null)
            {
                bridge.Remove(12310u, mOnClientPushGetCompensation);
                mOnClientPushGetCompensation = null;
            }

            if (mOnTeamerCancelMatchNotify != null)
            {
                bridge.Remove(12302u, mOnTeamerCancelMatchNotify);
                mOnTeamerCancelMatchNotify = null;
            }

            if (mOnConnectedToMatchServer != null)
            {
                msg.Remove("CONNECTED_MATCH", mOnConnectedToMatchServer);
                mOnConnectedToMatchServer = null;
            }

            if (mOnConnectToMatchFailed != null)
            {
                msg.Remove("CONNECT_FAILED_MATCH", mOnConnectToMatchFailed);
                mOnConnectToMatchFailed = null;
            }

            if (mOnConnectToMatchSuc != null)
            {
                msg.Remove("CONNECTED_MATCH", mOnConnectToMatchSuc);
                mOnConnectToMatchSuc = null;
            }
        }

        /// <summary>
        /// Handles the server reply to a match request. It returns early when dg is null or
        /// CurGameState is 1 or 4. On ret 0, is_cancel 1 tears the match down and any other value
        /// starts matching. A nonzero ret shows an error tip.
        /// </summary>
        private void OnMatchRsp(IExtensible rsp)
        {
            GameMatchRsp Ret = rsp as GameMatchRsp;

            if(dg == null || dg.CurGameState == 1 || dg.CurGameState == 4)
            {
                return;
            }

            if (Ret.ret.ret == 0)
            {
                if (Ret.is_cancel == 1)
                {
                    CancelCurMatch();
                }
                else
                {
                    StartMatch();
                }
            }
            else
            {
                ShowErrorNote(Ret);
            }
        }

        /// <summary>
        /// Code -2115 carries a list of players who cannot match. The entry for this player is
        /// preferred; otherwise the first entry is used. The text id is reason plus an offset:
        /// reason 3 gives 2503 for this player and 2522 for a teammate. Any other code shows a
        /// generic error tip built from ret.
        /// </summary>
        private void ShowErrorNote(GameMatchRsp Ret)
        {
            if (Ret.ret.ret == -2115)
            {
                List<GameMatchRsp.CannotMatchInfo> list = Ret.cannot_match_infos;
                // An empty or missing list leaves the player without any tip.
                if (list == null || list.Count == 0)
                    return;

                bool isCurrentPlayer = true;
                GameMatchRsp.CannotMatchInfo info = list.Find(item => item.uid == GameConfig.uid);

                if(info == null)
                {
                    info = list[0];
                    isCurrentPlayer = false;
                }
                int textOneId = info.reason;
                DataPlayerInfo PData = SimpleSingleton<DataManager>.Instance.PlayerInfo;
                if (isCurrentPlayer)
                {
                    textOneId += 2500;
                    StateEnum.PunishMentData punishddata = PData.GetPunishmentData();
                    // Remaining punishment time as seconds between the punishment end and the
                    // current server time; it is passed to the tip as its timer value.
                    uint endTimems = punishddata.PunishmentEndTime - SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
                    string time = TimeUtil.FormatTime(endTimems, 2u);
                    string textTwo = ExtensionMethods.GetErrorNoteStringById(textOneId) + "\n" + ExtensionMethods.GetStringById(2600);
                    UIPanelManager.ShowTipsWithoutBtnForCanvas2(textTwo, true, true, endTimems);
                    
                }
                else
                {
                    textOneId += 2519;
                    proto.PbRoleIconInfo rdata = PData.GetRoleDetailsByUid(info.uid);
                    // No tip is shown when the teammate's role details cannot be found by uid.
                    if (rdata != null)
                    {
                        string text = ExtensionMethods.GetStringById(textOneId, rdata.name);
                        UIPanelManager.ShowTipsWithoutBtnForCanvas2(text, true, true, 0);
                    }
                }
            }
            else
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(Ret.ret), true, false, 0);
        }

        /// <summary>
        /// Handles the notice that a team match has begun. Unlike the other match handlers, it
        /// skips on CurGameState 1 or 3.
        /// </summary>
        private void OnTeamMatchRsp(IExtensible rsp)
        {
            if (dg == null || dg.CurGameState == 1 || dg.CurGameState == 3)
            {
                return;
            }
            ClientTeamMatchBeginMatchNotify Ret = rsp as ClientTeamMatchBeginMatchNotify;

            // In rank mode the stored mode is replaced by constant 56 before the comparison, so a
            // team notice for that mode is accepted.
            if (GlobalFunction.Instance.IsInRankMode(dg.GameMode))
            {
                dg.GameMode = (uint)E_ConstantValue.GetIntValue(56);
            }

            // A notice for any other mode is ignored, and the UI is left as it is.
            if (Ret.game_mode == dg.GameMode)
            {
                //打开匹配界面
                UIPanelManager.HideAllPanelInCanvas();
                if (mView == null || mView.IsOpen() == false)
                {
                    PanelEvents.notifier.DispatchCmd("PANEL_MAIN_OPEN", null);
                }

                StartMatch();
            }
        }

        /// <summary>
        /// Enters the matching state: it sets IsInMatching, shows the matching panel, hides the
        /// ready panel, starts polling, and reopens the main panel if it is closed. PANEL_MAIN_OPEN
        /// goes through OnOpen and Active, so reopening also sends one immediate poll request.
        /// </summary>
        private void StartMatch()
        {
            if(dg == null || dg.CurGameState == 1 || dg.CurGameState == 4)
            {
                return;
            }

            dg.IsInMatching = true;

            if (!UIPanelManager.IsOpen("PanelMatchingView"))
                UIPanelManager.PopPanel("PanelMatchingView");
            if (UIPanelManager.IsOpen("PanelReadyToEnterGameView"))
                UIPanelManager.HidePanelByNameFromStack("PanelReadyToEnterGameView");
            //开启定时请求匹配状态更新器
			SetUpdate_CheckMatchingState(true);

            if (mView == null || mView.IsOpen() == false)
            {
                UIPanelManager.HideAllPanelInCanvas();
                PanelEvents.notifier.DispatchCmd("PANEL_MAIN_OPEN", null);
            }

            GlobalFunction.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MATCHING);
        }

        /// <summary>
        /// Called with the frame delta by the global timer, and once directly from Active. Deltas
        /// add up until they reach the interval, then one request is sent and the sum restarts at
        /// zero. With a 5-second interval and 1-second deltas, a request goes out on every fifth
        /// call. It returns false in all cases.
        /// </summary>
        public bool CheckMatchingState(float t)
        {
            mTimeHelper += t;
            if(mTimeHelper >= GameConfig.CHECK_MATCHING_STATE_INTERVAL_TIME)
            {
                mTimeHelper = 0;
                MatchCheckMatchingReq req = new MatchCheckMatchingReq();
                NetworkManager.Instance.SendCmd(E_NetZoneCmd.MATCH_CHECK_MATCHING_REQ, req);
            }
            return false;
        }

        //开启或关闭请求匹配状态定时器
        private void SetUpdate_CheckMatchingState(bool add)
        {
            if(add == true)
            {
                if (mCheckMatchingState == null)
                {
                    mCheckMatchingState = CheckMatchingState;
                    GlobalLogic.gGlobalTimer.AddUpdateHandler(mCheckMatchingState);
                }
            }
            else
            {
                if (mCheckMatchingState != null)
                {
                    GlobalLogic.gGlobalTimer.RemoveUpdateHandler(mCheckMatchingState);
                    mCheckMatchingState = null;
                }
            }
        }

        //队长退组
        private void OnTeamLeaderQuitNotify(IExtensible rsp)
        {
            GlobalFunction.Instance.ClearMatchData();
            GlobalFunction.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);
            if (mView != null)
            {
                (mView as PanelMainView).OnTeamLeaderQuitNotify();
            }
        }

        private void SendMatchStartReport()
        {
        }

        /// <summary>
        /// Counts the roles whose match_role.is_robot equals 1; that count is reported with the
        /// match start.
        /// </summary>
        private int GetGameAINum(List<PbFullGameRole> listFullRole)
        {
            int aiCount = 0;
            for (int i = 0, count = listFullRole.Count; i < count; i++)
            {
                PbFullGameRole item = listFullRole[i];
                if (item.match_role.is_robot == 1)
                {
                    aiCount++;
                }
            }
            return aiCount;
        }

        /// <summary>
        /// Handles the match-found notice. A ret that is null or 0 means success. The handler then
        /// stores the game ids, the fight list, the reward mode, the frame timing, the battle
        /// server address and KCP settings, the VM config and random seed, and the AI takeover
        /// timings, and connects to the battle server. A failed notice cancels the current match.
        /// </summary>
        private void OnMatchNotify(IExtensible Rsp1)
        {
            ClientGameFindMatchNotify Fmn = Rsp1 as ClientGameFindMatchNotify;
            if(Fmn != null)
            {
                if(Fmn.ret == null || Fmn.ret.ret == 0)
                {
                    if (GameMarker.Instance != null)
                    {
                        GameMarker.Instance.AddLogInfo("OnMatchNotify success");
                    }
                    List<PbFullGameRole> listFullRole = Fmn.full_game_role_list;
                    dg.MatchSuccessTime = Fmn.begin_time;
                    dg.CurMatchID = Fmn.game_id;
                    SimpleSingleton<DataManager>.Instance.mFightListInfo.SetData(listFullRole, GameConfig.uid);
                    DataManager.UniversalGameID = Fmn.game_universal_id;
                    dg.mUniGameID = Fmn.game_universal_id;
                    dg.mRewardMode = (ERewardMode)Fmn.is_reward_punish_star;
                    // frame_ms is given in milliseconds: 66 gives a FrameTime of 0.066 seconds,
                    // and the same value is kept in fixed point as FTime.
                    GameConfig.FrameTime = Fmn.frame_ms * 0.001f;
                    GameConfig.FTime = Fix.ToFix(Fmn.frame_ms) / 1000;
                    ServerInfo serverInfo = VMConfig.BattleServer;
                    serverInfo.ServerIp = Fmn.ip;
                    serverInfo.ServerPort = (int)Fmn.port;
                    serverInfo.KcpMtu = Fmn.kcp_mtu;
                    serverInfo.KcpRto = Fmn.kcp_rto;
                    serverInfo.UseReliableUdp = Fmn.use_reliable_udp;
                    VMConfig.SetConfigFromServer(Fmn.client_vmconfig);
                    int aiNum = GetGameAINum(listFullRole);
                    DeltaDNAWrapper.ReportMatchStart(Fmn.game_universal_id, (int)Fmn.game_mode, aiNum);
                    // The match's secret_num seeds the VM random generator, and both order
                    // generators restart from 0 before the battle connection.
                    VMConfig.RandomSeed = (int)Fmn.secret_num;
                    OrderGenerator.Global.Reset(0);
                    OrderGeneratorLong.Global.Reset(0);
                    dg.CurGameID = Fmn.game_id;
                    SetGameModeData(Fmn.game_mode);
                    // The reminder fires at the takeover time minus the countdown: with a takeover
                    // time of 30 and a countdown of 10 the reminder is 20.
                    VMCache.Instance.StopOperate_ReminderTime = (float)(Fix.ToFix(Fmn.ai_takeover_time) - Fix.ToFix(Fmn.ai_takeover_count_down));
                    VMConfig.StopOperate_TrusteeshipTime = Fix.ToFix(Fmn.ai_takeover_time);
                    SimpleSingleton<VMCache>.Instance.StopOperate_TipsTime = (float)Fix.ToFix(Fmn.ai_takeover_notify_long);


                    GameLogic.Instance.mUILogic.mMain.ConnectToBattleServerTime = DateTime.Now;
                    GameLogic.Instance.mUILogic.mMain.ConnectToBattleMaxTryTime = 30;
                    ConnectToBattleServer();
                    RequestDetector.GetData().zonestr = string.Format("matching_zone>>>{0}", Fmn.matching_zone);
                    return;
                }
            }
            if (GameMarker.Instance != null)
            {
                GameMarker.Instance.AddLogInfo("OnMatchNotify Failed CancelCurMatch");
            }
            CancelCurMatch();
            // Fmn may be null here when the notice failed to cast, in which case no tip is
            // shown.
            if (Fmn != null)
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetErrorNoteStringById(Fmn.ret));
        }

        /// <summary>
        /// Applies the mode's row from the X_GameMode table: player count, scene mode type and
        /// battle scene name. When the mode is not in the table, dg.GameMode and the scene settings
        /// stay as they were.
        /// </summary>
        private void SetGameModeData(uint gameMode)
        {
            X_GameMode.Data.Values gm;

            if(X_GameMode.Data.map.TryGetValue((int)gameMode, out gm))
            {
                dg.GameMode = gameMode;
                dg.FriendlyArmyCount = gm.palyer_num;
                dg.CurSceneModeType = gm.mode;
                GlobalFunction.Instance.SetBattleSceneName(gm.mode);
            }
        }

        /// <summary>
        /// When the match network is not up, it logs in directly. Otherwise the existing match
        /// connection is disposed first, so the login starts from a fresh connection.
        /// </summary>
        public void ConnectToBattleServer()
        {
            if (NetworkManagerMatch.Instance.NetworkOK == false)
            {
                NetworkManagerMatch.Instance.LoginServer();
            }
            else
            {
                if (SimpleSingleton<NetworkManagerMatch>.HasInstance())
                {
                    NetworkManagerMatch.Instance.Dispose(false, true);
                }
                NetworkManagerMatch.Instance.LoginServer();
            }
        }

        /// <summary>
        /// Leaves matching after a teammate cancels. It is also called with null by CancelCurMatch,
        /// and then the cast gives null and no tip is shown.
        /// </summary>
        private void OnTeamerCancelMatchNotify(IExtensible Rsp)
        {
            ClientPushMatchCancelNotify teamerName = Rsp as ClientPushMatchCancelNotify;
            ulong uid = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMyUID();
            // The tip names the canceller only when someone other than this player cancelled and
            // the uid is nonzero.
            if (teamerName != null && teamerName.canceller_uid != uid && teamerName.canceller_uid > 0)
            {
                string str = ExtensionMethods.GetStringById(181, teamerName.name);
                UIPanelManager.ShowTipsWithText(str);
            }

            UIPanelManager.HidePanelByNameFromStack("PanelMatchingView");
            SetUpdate_CheckMatchingState(false);
            dg.IsInMatching = false;
            
            // Normally the player is sent back to the group view. The
            // DoNotBackToGroupViewWhenCancelMatching flag skips this once and is cleared here.
            if(!dg.DoNotBackToGroupViewWhenCancelMatching)
            {
                UIPanelManager.HideAllPanelInCanvas();
                if (mView != null && mView.IsOpen())
                {
                    UIPanelManager.HidePanelByType(mView);
                }

                if (UIPanelManager.IsOpen("PanelCreateMyGrounpView") == false)
                {
                    PanelEvents.notifier.DispatchCmd("PANEL_CREATE_GROUNP_OPEN", null);
                }
            }
            else
            {
                dg.DoNotBackToGroupViewWhenCancelMatching = false;
            }
        }

        /// <summary>
        /// Replaces the local RoleInfo with the server copy. Nothing happens when the message is of
        /// another type, when no local role exists, when no network manager exists, or when the uid
        /// in the packet header is not this player's uid. The old role is kept so the hero lists
        /// can be compared before UPDATE_PLAYER_INFO refreshes the view.
        /// </summary>
        private void OnClientSyncUserData(IExtensible rsp)
        {
            ClientSyncUserData rsp1 = rsp as ClientSyncUserData;
            if (rsp1 == null)
            {
                return;
            }
            PbRoleInfo oldRoleInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo;
            if (oldRoleInfo == null)
            {
                return;
            }
            PbRoleInfo newRoleInfo = rsp1.role_info;
            if (!SimpleSingleton<NetworkManager>.HasInstance())
            {
                return;
            }
            ulong pid = (ulong)SimpleSingleton<NetworkManager>.Instance.GetDecoder().RecvHead.uid;
            ulong uid = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMyUID();
            if (newRoleInfo == null || pid != uid)
            {
                return;
            }
            DataManager dm = SimpleSingleton<DataManager>.Instance;
            dm.PlayerInfo.RoleInfo = newRoleInfo;
            if (newRoleInfo.hero_info != null)
            {
                // The old hero list is read from oldRoleInfo because RoleInfo has already been
                // overwritten above.
                SendGetHeroOrSkin(oldRoleInfo.hero_info.hero_list, newRoleInfo.hero_info.hero_list);
            }
            PanelEvents.notifier.DispatchCmd("UPDATE_PLAYER_INFO", null);
        }

        private void OnClientPushGetCompensation(IExtensible rsp)
        {
            var r = rsp as ClientPushGetCompensation;
            if (r != null && dg != null)
                dg.CompensationList = r.compensation_list;
        }

        /// <summary>
        /// Compares only the counts of owned heroes and skins between the old and new lists. A
        /// change in a count triggers a scan of the server list for new items. For example, 5 owned
        /// heroes before and 6 after starts OnSendGetHero.
        /// </summary>
        private void SendGetHeroOrSkin(List<PbHero> ClientList, List<PbHero> SeverList)
        {
            int ClientHeroNum = GetOwnHeroNum(ClientList);
            int ServerHeroNum = GetOwnHeroNum(SeverList);
            int ClientSkinNum = GetOwnSkinNum(ClientList);
            int Serverskinnum = GetOwnSkinNum(SeverList);
            DataPlayerInfo dp = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            if (ClientHeroNum != ServerHeroNum)
            {
                OnSendGetHero(SeverList);
            }
            if (ClientSkinNum != Serverskinnum)
            {
                OnSendGetSkin(SeverList);
            }
        }

        /// <summary>
        /// Reports each hero on the server list that has a nonzero get_time and that IsHeroGet does
        /// not yet mark as obtained, along with its get reason.
        /// </summary>
        private void OnSendGetHero(List<PbHero> SeverList)
        {
            DataPlayerInfo dp = SimpleSingleton<DataManager>.Instance.PlayerInfo;

            for (int i = 0, cnt = SeverList.Count; i < cnt; i++)
            {
                PbHero hero = SeverList[i];
                if (hero.get_time > 0 && !dp.IsHeroGet(hero.id))
                {
                    SendGetHero((int)hero.id, (int)hero.get_reason);
                }
            }
        }

        /// <summary>
        /// Walks every skin of every server hero and reports the owned ones (get_time above 0) that
        /// IsSkinGet does not mark as obtained.
        /// </summary>
        private void OnSendGetSkin(List<PbHero> SeverList)
        {
            DataPlayerInfo dp = SimpleSingleton<DataManager>.Instance.PlayerInfo;

            for (int i = 0, cnt = SeverList.Count; i < cnt; i++)
            {
                PbHero hero = SeverList[i];
                List<PbSkin> slist = hero.skin_list;
                for (int j = 0, cnt1 = slist.Count; j < cnt1; j++)
                {
                    PbSkin skin = slist[j];
                    if (skin.get_time > 0 && !dp.IsSkinGet(hero.id, skin.id))
                    {
                        SendGetSkin(skin, (int)hero.id);
                    }
                }
            }
        }

        void SendGetSkin(PbSkin Skin, int heroId)
        {
            DeltaDNAWrapper.ReportSkinGet((int)Skin.id, (int)Skin.get_reason, heroId);
        }

        /// <summary>
        /// Reports only heroes found in the X_Hero table, since the report needs their occupation;
        /// unknown ids are skipped.
        /// </summary>
        void SendGetHero(int HeroId, int Reason)
        {
            X_Hero.Data.Values v;
            if (X_Hero.Data.map.TryGetValue(HeroId, out v))
            {
                DeltaDNAWrapper.ReportHeroGet((int)HeroId, (int)Reason, v.occupation);
            }
        }

        /// <summary>
        /// A skin counts as owned when its get_time is above 0; the count covers all heroes in the
        /// list.
        /// </summary>
        private int GetOwnSkinNum(List<PbHero> heroList)
        {
            int ownedSkins = 0;
            for (int i = 0, cnt = heroList.Count; i < cnt; i++)
            {
                List<PbSkin> skinList = heroList[i].skin_list;
                for (int j = 0, cnt1 = skinList.Count; j < cnt1; j++)
                {
                    PbSkin skin = skinList[j];
                    if (skin.get_time > 0)
                    {
                        ownedSkins++;
                    }
                }
            }
            return ownedSkins;
        }

        /// <summary>
        /// A hero counts as owned when its get_time is above 0.
        /// </summary>
        private int GetOwnHeroNum(List<PbHero> heroList)
        {
            int ownedHeroes = 0;
            for (int i = 0, cnt = heroList.Count; i < cnt; i++)
            {
                PbHero hero = heroList[i];
                if (hero.get_time > 0)
                {
                    ownedHeroes++;
                }
            }
            return ownedHeroes;
        }

        /// <summary>
        /// Runs on PANEL_MAIN_OPEN. It stores the mode argument (0 when none is given) before
        /// Active, because Active passes it to the view.
        /// </summary>
        private void OnOpen(ref EventArguments e)
        {
            if (e.param != null)
                mLastMode = (int)e.param;
            else
                mLastMode = 0;

            Active();

            // The first win countdown starts only when it is not already running and the first win
            // update is enabled in ModelActiveConfig.
            if (!isInUpdateTime)
            {
                if (ModelActiveConfig.IsFirstWinUpdateOpen)
                    BeginFirstWinUpdate();
            }
            // The login check is deferred by 0.5 seconds through the global timer instead of
            // running inside the open call.
            GlobalLogic.gGlobalTimer.SetTimeout(delegate (TimeoutInfo info)
            {
                LoginMgr.Instance.CheckCurrentLogin();
            }, 0.5f);
            // IsNeedBattle is a one-shot request: it is cleared before StartGame so that opening
            // the panel again does not send another match request.
            bool needBattle = dg.IsNeedBattle;
            if (needBattle)
            {
                dg.IsNeedBattle = false;
                StartGame();
            }
        }

        /// <summary>
        /// Scene mode type 0 shows tip string 9 and returns false. In every other case it returns
        /// true, but the match request is sent only while the zone network is up.
        /// </summary>
        private bool StartGame()
        {
            if (dg.CurSceneModeType == 0)//人机模式
            {
                UIPanelManager.ShowTipsWithBtn(ExtensionMethods.GetStringById(9));
                return false;
            }
            if (NetworkManager.Instance.NetworkOK)
            {
                GlobalFunction.Instance.SendMatchReq(0);
            }
            return true;
        }

        /// <summary>
        /// In rank mode it only works out the constant 56 mode; in every other mode it sets the
        /// battle scene name from CurSceneModeType.
        /// </summary>
        private void SetGameMode()
        {
            uint mode = dg.GameMode;
            if (GlobalFunction.Instance.IsInRankMode(dg.GameMode))
            {
                mode = (uint)E_ConstantValue.GetIntValue(56);
            }
            else
            {
                int gameMode = dg.CurSceneModeType;
                GlobalFunction.Instance.SetBattleSceneName(gameMode);
            }
        }
        
        private void UpdatePlayerInfo(ref EventArguments e)
        {
            if(mView != null && mView.IsOpen())
                (mView as PanelMainView).UpdatePlayerInfo();
        }

        /// <summary>
        /// Syncs local matching state with the server's poll reply. While the server still reports
        /// matching, and the game state allows it, a closed matching panel is reopened through
        /// StartMatch. When the server has stopped matching, an open panel is closed and polling
        /// stops. Match data is cleared in every case where the reply says not matching.
        /// </summary>
        private void OnCheckMatchState(IExtensible Rsp)
        {
            MatchCheckMatchingRsp rsp = Rsp as MatchCheckMatchingRsp;

            if(rsp != null)
            {
                BasePanel panel = UIPanelManager.GetPanel("PanelMatchingView");
                dg.IsInMatching = rsp.is_matching;

                if (rsp.is_matching)
                {
                    if (dg == null || dg.CurGameState == 1 || dg.CurGameState == 4)
                    {
                        return;
                    }

                    if(panel == null || !panel.IsOpen())
                    {
                        StartMatch();
                    }
                }
                else
                {
                    if (panel != null && panel.IsOpen())
                    {
                        SetUpdate_CheckMatchingState(false);
                        UIPanelManager.HidePanelByName("PanelMatchingView");
                    }
                    GlobalFunction.Instance.ClearMatchData();
                }
            }
        }


        /// <summary>
        /// Pipe handler for CONNECTED_MATCH; once the battle match server is reached, polling for
        /// match state is no longer needed.
        /// </summary>
        private void StopCheckMatchingStateUpdater(ref PipeMsg msg)
        {
            SetUpdate_CheckMatchingState(false);
        }

        /// <summary>
        /// For a solo player, cancelling tears everything down and returns to the main panel. A
        /// team leader with TeamLeaderDoNotCancelMatchNotifyAgain set only consumes that flag. All
        /// other team cases go through the same path as a teammate's cancel, without a tip.
        /// </summary>
        public void CancelCurMatch()
        {
            DataGlobal data = SimpleSingleton<DataManager>.Instance.GlobalData;

            if (!data.IsTeamMode())
            {
                Debug.Log("~~~~~~~~~~CancelCurMatch，关闭匹配面板");
                GlobalFunction.Instance.ClearMatchData();
                UIPanelManager.HidePanelByNameFromStack("PanelMatchingView");
                SetUpdate_CheckMatchingState(false);
                GlobalFunction.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);
                if (mView == null || mView.IsOpen() == false)
                {
                    UIPanelManager.HideAllPanelInCanvas();
                    PanelEvents.notifier.DispatchCmd("PANEL_MAIN_OPEN", null);
                }
            }
            else if(data.IsTeamMode() && data.TeamLeaderDoNotCancelMatchNotifyAgain == true)
            {
                data.TeamLeaderDoNotCancelMatchNotifyAgain = false;
            }
            else
            {
                OnTeamerCancelMatchNotify(null);
            }
        }

        /// <summary>
        /// Runs every frame on GlobalLogic.gTimer. It subtracts the whole seconds that have passed
        /// since the last tick and then restarts the reference time. With 2.7 seconds elapsed, 2 is
        /// subtracted, and the next tick measures from now. At zero it clamps the count, clears
        /// isInUpdateTime, unregisters itself and returns true.
        /// </summary>
        bool UpdateDailyFirstWinTime(float t)
        {
            float elapsed = Time.realtimeSinceStartup - CurCdTime;

            if(elapsed >= 1f)
            {
                DailyWinTime -= (int)elapsed;
                CurCdTime = Time.realtimeSinceStartup;
                SetViewUpdateTime(DailyWinTime);

                if(DailyWinTime <= 0)
                {
                    DailyWinTime = 0;
                    isInUpdateTime = false;
                    SetUpdate_UpdateDailyFirstWinTime(false);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The field check keeps the countdown handler from being added twice or removed when it is
        /// not registered.
        /// </summary>
        private void SetUpdate_UpdateDailyFirstWinTime(bool add)
        {
            if(add == true)
            {
                if(mUpdateDailyFirstWinTime == null)
                {
                    mUpdateDailyFirstWinTime = UpdateDailyFirstWinTime;
                    GlobalLogic.gTimer.AddUpdateHandler(mUpdateDailyFirstWinTime);
                }
            }
            else
            {
                if (mUpdateDailyFirstWinTime != null)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateDailyFirstWinTime);
                    mUpdateDailyFirstWinTime = null;
                }
            }
        }

        /// <summary>
        /// Unlike the other SetUpdate helpers, the delegate field stays set after removal and is
        /// reused by later adds.
        /// </summary>
        private void SetUpdate_UpdateFreeHeroNextTime(bool add)
        {
            if(add == true)
            {
                if(mUpdateFreeHeroNextTime == null)
                {
                    mUpdateFreeHeroNextTime = UpdateFreeGeroNextTime;
                }
                GlobalLogic.gTimer.AddUpdateHandler(mUpdateFreeHeroNextTime);
            }
            else
            {
                GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateFreeHeroNextTime);
            }
        }

        /// <summary>
        /// Subtracts one second from the free hero countdown on each tick where at least a second
        /// has passed, then pushes the value to the view. The handler removes itself when the count
        /// reaches zero.
        /// </summary>
        bool UpdateFreeGeroNextTime(float t)
        {
            float elapsed = Time.realtimeSinceStartup - CurFreeHeroTime;

            if(elapsed >= 1f)
            {
                FreeHeroNextTime--;
                CurFreeHeroTime = Time.realtimeSinceStartup;
                SetViewFreeHeroNextTime(FreeHeroNextTime);

                if(FreeHeroNextTime <= 0)
                {
                    FreeHeroNextTime = 0;
                    isInUpdateFreeHeroTime = false;
                    SetUpdate_UpdateFreeHeroNextTime(false);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A nonpositive time is clamped to zero and no timer runs. A positive time starts the
        /// countdown and works out the local wall-clock time at which it ends.
        /// </summary>
        public void BeginUpdateDailyFirstWinTime(int time)
        {
            DailyWinTime = time;

            if(DailyWinTime <= 0)
            {
                DailyWinTime = 0;
                SetViewUpdateTime(DailyWinTime);
            }
            else
            {
                isInUpdateTime = true;
                CurCdTime = Time.realtimeSinceStartup;
                SetUpdate_UpdateDailyFirstWinTime(true);

                long timestamp = GetCurrentTimeUnix() + DailyWinTime;
                System.DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
                DateTime NewWinAward = DateTime.MinValue;
                NewWinAward = dateTimeStart.AddSeconds(timestamp);
                // The key holds year, month, day, hour and minute without seconds. Because of
                // this, a local notification is scheduled only when the end time moves to a
                // different minute, and reopening the panel does not schedule it again.
                string FirstWinTime = NewWinAward.Year.ToString() + " " + NewWinAward.Month.ToString() + " " + NewWinAward.Day.ToString() + " " + NewWinAward.Hour.ToString() + " " + NewWinAward.Minute.ToString();

                if (PlayerPrefs.GetString("FirstWinTime", string.Empty) != FirstWinTime)
                {
                    PlayerPrefs.SetString("FirstWinTime", FirstWinTime);
                    // Seconds are appended only to the string given to the notification call, not
                    // to the stored key.
                    FirstWinTime = FirstWinTime + " " + NewWinAward.Second.ToString();
                    SdkMgr.Ins.FireCustomLocalNotical(FirstWinTime, LocalNotification.firstWinText, "32");
                    LocalNotification.CustomAndroidLocalNOti(DailyWinTime);
                }
            }
        }

        /// <summary>
        /// Seconds from the Unix epoch, converted to local time, to the local now.
        /// </summary>
        public long GetCurrentTimeUnix()
        {
            TimeSpan cha = (DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)));
            long t = (long)cha.TotalSeconds;
            return t;
        }

        private void SetViewUpdateTime(int time)
        {
            PanelMainView view = mView as PanelMainView;
            if (view == null || view.IsOpen() == false)
            {
                return;
            }
        }

        /// <summary>
        /// Cooldown left is FIRST_WIN_CD minus the time since daily_first_win_time. With a cooldown
        /// of 3600 and 1000 seconds elapsed, the countdown starts at 2600. A negative offset, where
        /// server time is before the start time, is treated as 0.
        /// </summary>
        void BeginFirstWinUpdate()
        {
            int CDStartTime = (int)(SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.game_info.daily_first_win_time);
            int nowTime = (int)(dg.CurServerTime);
            int nOffset = nowTime - CDStartTime;
            nOffset = (nOffset >= 0) ? nOffset : 0;
            int ntime = GameConfig.FIRST_WIN_CD - nOffset;
            BeginUpdateDailyFirstWinTime(ntime);
        }

        public int GetNowCdTime()
        {
            return DailyWinTime;
        }

        /// <summary>
        /// Skipped once free heroes are over. The remaining time is next free time minus server
        /// time, for example 1000 minus 400 gives 600. When the next free time is not after now, it
        /// is 0, which keeps the unsigned subtraction from wrapping.
        /// </summary>
        private void SetFreeHeroNextTime()
        {
            DataManager dm = SimpleSingleton<DataManager>.Instance;
            bool isOver = dm.PlayerInfo.IsFreeHeroOver;
            if (isOver)
            {
                return;
            }
            uint nFreeDate = dm.PlayerInfo.GetNextFreeTime();
            uint nTimeNow = dm.GlobalData.CurServerTime;
            uint nTime = 0;
            if (nFreeDate > nTimeNow)
            {
                nTime = nFreeDate - nTimeNow;
            }
            BeginFreeHeroNextTimeUpdate(nTime);
        }

        /// <summary>
        /// A zero time shows 0 in the view and starts no timer; a positive time starts the
        /// per-second countdown.
        /// </summary>
        void BeginFreeHeroNextTimeUpdate(uint time)
        {
            if (time > 0)
            {
                FreeHeroNextTime = time;
                isInUpdateFreeHeroTime = true;
                SetUpdate_UpdateFreeHeroNextTime(true);
            }
            else
            {
                isInUpdateFreeHeroTime = false;
                SetViewFreeHeroNextTime(time);
            }
        }

        /// <summary>
        /// The view is updated only while it is open, and nothing is sent to a closed view.
        /// </summary>
        private void SetViewFreeHeroNextTime(uint Time)
        {
            PanelMainView view = mView as PanelMainView;
            if (view == null || view.IsOpen() == false)
            {
                return;
            }
            view.SetFreeHeroRefreshTime(Time);
        }

        public void CheckIsNeedUpdateFreeHero()
        {
            
        }

        public override void Update()
        {
        }

        /// <summary>
        /// Only the first win countdown is stopped here. Match polling, the free hero timer and
        /// event handlers are released in Dispose.
        /// </summary>
        public override void OnDestroy()
        {
            SetUpdate_UpdateDailyFirstWinTime(false);
            base.OnDestroy();
        }

        /// <summary>
        /// The mDisposed flag lets only the first call get past this point. Timers and events are
        /// removed before dg is nulled, so no handler that reads dg can run afterwards.
        /// </summary>
        public override void Dispose()
        {
            
            if (mDisposed == false)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }
            base.Dispose();
            SetUpdate_CheckMatchingState(false);
            SetUpdate_UpdateDailyFirstWinTime(false);
            SetUpdate_UpdateFreeHeroNextTime(false);
            RemoveEvents();
            dg = null;
        }
    }
}
