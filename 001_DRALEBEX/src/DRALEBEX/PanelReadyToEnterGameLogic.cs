/*
 * Runs the ready-check screen shown after a match is found and before hero selection. InitEvent
 * registers handlers once: an open command, a match server connection pipe message, and four
 * BridgeMatch messages. Prepare notifications are stored in mPrepareInfoRsp and forwarded per
 * player to the view. When all players are prepared, the fight list status moves to hero selection
 * and a timer later hides this view and dispatches the hero select open command. If the close
 * message arrives before that, match data is cleared and matching restarts according to team or
 * solo mode and who was ready; bAllPlayerReady decides between these two paths.
 */
using System;
using System.Collections.Generic;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 准备进入游戏界面
    /// </summary>
    public class PanelReadyToEnterGameLogic : BasePanelLogic
    {
        /// <summary>
        /// Latest prepare list from the server, replaced on each prepare notification and null
        /// before the first one. The ready lookups below read it, and OnClose clears it.
        /// </summary>
        List<GamePrepareNotify.PrepareInfo> mPrepareInfoRsp;
        /// <summary>
        /// Set once all players are prepared. While it is true, OnClose returns early, so a later
        /// close message does not restart matching. Active and Dispose reset it.
        /// </summary>
        private bool bAllPlayerReady = false;
        private bool mAddedEvents = false;
        // Touch timeout to open panel of select hero.
        private TimeoutInfo mTI_OpenSelectHeroPanel;

        private bool mDisposed = false;
        public PanelReadyToEnterGameLogic()
        {
        }

        public override void Active()
        {
            // Active does nothing in a battle scene or while the main panel state is set, so a
            // late open event cannot show this panel over those screens.
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInBattleScene())
            {
                return;
            }

            if (SimpleSingleton<DataManager>.Instance.GlobalData.CurGameState == (uint)EUserAction.E_USER_ACTION_MAIN_PANEL)
            {
                return;
            }

            // An open level-up note is closed before the ready view is shown on the top canvas.
            if (UIPanelManager.IsOpen("PanelLevelUpNote"))
            {
                UIPanelManager.HidePanelByNameFromStack("PanelLevelUpNote", true);
            }

            SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(EUserAction.E_USER_ACTION_PREPARE);
            mView = UIPanelManager.ShowPanelByTopCanvas("PanelReadyToEnterGameView", null);
            mView.mLogic = this;
            // Each new showing of the view starts with the all-ready flag cleared.
            bAllPlayerReady = false;
        }

        public override void InitEvent()
        {
            if (!mAddedEvents)
            {
                mAddedEvents = true;
                PanelEvents.notifier.Regist("PANEL_OPEN_READY_ENTER_GAME", OnOpen);

                BridgeMatch GM_Bridge = SimpleSingleton<BridgeMatch>.Instance;
                GM_Bridge.Regist(11020u, OnPlayerReady);
                GM_Bridge.Regist(11021u, OnAllPlayerReady);
                GM_Bridge.Regist(11022u, OnClose);
                GM_Bridge.Regist(11030u, OnPlayerCancelReady);

                // The match server connection arrives as a PipeMsg on E_NetMsg.sPipe, so it uses a
                // separate handler signature from the bridge messages.
                E_NetMsg.sPipe.Regist("CONNECTED_MATCH", OnConnectedToMatchServer);
            }
        }

        private void OnConnectedToMatchServer(ref PipeMsg e)
        {
            UIPanelManager.HidePanelByNameFromStack("PanelMatchingView", true);
            // The matching view is hidden in every case, but during a reconnect no ready view is
            // opened from here.
            if (GameLogic.Instance.mReconnector.ReconnectMode)
            {
                return;
            }
            int tReadyEnterGameTimeSpan = GameConfig.READY_TO_SELECT_HERO;
            DateTime MatchSuccessTime = TimeUtil.GetTime(SimpleSingleton<DataManager>.Instance.GlobalData.MatchSuccessTime);
            // Remaining time is READY_TO_SELECT_HERO minus the value GetCdTimeByServerTime returns
            // for the match success time. If the config were 10 and that value 12, the remainder
            // is -2 and the panel is not shown. A remainder of 0 still shows it.
            int tRemainedTimeSpan = tReadyEnterGameTimeSpan - TimeUtil.GetCdTimeByServerTime(MatchSuccessTime);
            if(tRemainedTimeSpan < 0)
            {
                return;
            }
            Active();
        }

        private void RemoveEvents()
        {
            if (mAddedEvents)
            {
                mAddedEvents = false;
                PanelEvents.notifier.Remove("PANEL_OPEN_READY_ENTER_GAME", OnOpen);

                BridgeMatch GM_Bridge = SimpleSingleton<BridgeMatch>.Instance;
                GM_Bridge.Remove(11020u, OnPlayerReady);
                GM_Bridge.Remove(11021u, OnAllPlayerReady);
                GM_Bridge.Remove(11022u, OnClose);
                GM_Bridge.Remove(11030u, OnPlayerCancelReady);
                E_NetMsg.sPipe.Remove("CONNECTED_MATCH", OnConnectedToMatchServer);
            }
        }

        private void OnPlayerReady(ProtoBuf.IExtensible rsp)
        {
            UIPanelManager.HidePanelByNameFromStack("PanelMatchingView", true);

            // Each notification replaces the stored list with role_prepare_list. Null entries are
            // skipped, and per-uid updates reach the view only when this logic has a view.
            GamePrepareNotify PrepareRsp = rsp as GamePrepareNotify;
            PanelReadyToEnterGameView view = (mView as PanelReadyToEnterGameView);
            mPrepareInfoRsp = PrepareRsp.role_prepare_list;
            for (int i = 0; i < mPrepareInfoRsp.Count; i++)
            {
                GamePrepareNotify.PrepareInfo tPrepareInfo = mPrepareInfoRsp[i];
                if(tPrepareInfo == null)
                {
                    continue;
                }
                ulong uid = tPrepareInfo.uid;
                bool bPrepared = tPrepareInfo.prepared;
                if (view != null)
                {
                    view.OnPlayerReady(uid, bPrepared);
                }
            }
        }

        private void OnAllPlayerReady(ProtoBuf.IExtensible rsp)
        {
            GamePrepareAllPrepared pRsp = rsp as GamePrepareAllPrepared;
            FightListInfo FLInfo = SimpleSingleton<DataManager>.Instance.mFightListInfo;
            // The server's now_time is cast to uint and stored as the fight list's last timestamp,
            // together with the switch to the select hero status.
            FLInfo.mLastTimeStamp = (uint)pRsp.now_time;
            FLInfo.mGameStatus = EGameStatus.E_GAME_STATUS_SELECT_HERO;

            if (mView != null && mView.IsOpen())
            {
                (mView as PanelReadyToEnterGameView).OnAllPlayerReady();
            }
            // Hero selection is delayed by a timeout of 1f on GlobalLogic.gTimer. The handle is
            // kept so Dispose can release a timeout that has not fired yet.
            mTI_OpenSelectHeroPanel = GlobalLogic.gTimer.SetTimeout(OpenSelectHeroPanel, 1f);
            // OnClose checks this flag to ignore a close message that arrives after everyone was
            // ready.
            bAllPlayerReady = true;
            if(GameMarker.Instance != null)
            {
                GameMarker.Instance.AddLogInfo("OnAllPlayerReady");
            }
        }

        private void OnPlayerCancelReady(ProtoBuf.IExtensible rsp)
        {
        }


        private void OpenSelectHeroPanel(TimeoutInfo t)
        {
            if(mView != null && mView.IsOpen())
            {
                // This view is removed from the panel stack before the hero select panel is
                // requested. The handle is then cleared because the timeout has fired.
                UIPanelManager.HidePanelByTypeFromStack(mView, true);
            }
            PanelEvents.notifier.DispatchCmd("PANLE_OPEN_SELECT_HERO", null);
            mTI_OpenSelectHeroPanel = null;
        }

        private void OnOpen(ref EventArguments e)
        {
            Active();
        }

        private void OnClose(ProtoBuf.IExtensible rsp)
        {
            // A close message is ignored during a reconnect and after all players were ready.
            if (GameLogic.Instance.mReconnector.ReconnectMode)
            {
                return;
            }

            if (bAllPlayerReady)
                 return;
            if (GameMarker.Instance != null)
            {
                GameMarker.Instance.AddLogInfo("rev GAME_NOTIFY_PREPARE_TIMEOUT");
            }

            // Order matters. ReStartMatch reads readiness from mPrepareInfoRsp, so it must run
            // before the list is cleared at the end; the matching and ready views are hidden in
            // between.
            SimpleSingleton<GlobalFunction>.Instance.ClearMatchData();
            ReStartMatch();
            UIPanelManager.HidePanelByNameFromStack("PanelMatchingView", true);
            UIPanelManager.HidePanelByTypeFromStack(mView, true);
            if (mPrepareInfoRsp != null)
            {
                mPrepareInfoRsp.Clear();
            }
        }

        private void ReStartMatch()
        {
            // In team mode, if every teammate was ready, only the leader resends a match request
            // with true. If any teammate was not ready, the main view is hidden and the team
            // creation panel opens. For example, in a team of three with one unprepared member,
            // the team panel opens. In solo mode, a request with false is sent only if this player
            // had been ready.
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsTeamMode())
            {
                if (IsTeamerAllReady())
                {
                    if (SimpleSingleton<DataManager>.Instance.GlobalData.IsTeamLeader)
                    {
                        SimpleSingleton<GlobalFunction>.Instance.SendMatchReq(0, true);
                    }
                }
                else
                {
                    UIPanelManager.HidePanelByName("PanelMainView", true);
                    PanelEvents.notifier.DispatchCmd("PANEL_CREATE_GROUNP_OPEN", null);
                }
            }
            else
            {
                if (IsPlayerReadyByUID(GameConfig.uid))
                {
                    SimpleSingleton<GlobalFunction>.Instance.SendMatchReq(0, false);
                }
            }
        }

        public bool IsPlayerReadyByUID(ulong teamerUid)
        {
            // Returns false when no list has arrived or the uid is not in the list, so an absent
            // player counts as not ready.
            bool bReady = false;
            if(mPrepareInfoRsp != null)
            {
                GamePrepareNotify.PrepareInfo prepareInfo = mPrepareInfoRsp.Find(item => { return item.uid == teamerUid; });
                if (prepareInfo != null)
                {
                    bReady = prepareInfo.prepared;
                }
            }
            return bReady;
        }
        private bool IsTeamerAllReady()
        {
            // Starts as true and stops at the first teammate who is not ready. An empty team list
            // therefore yields true.
            bool bTeamAllReady = true;
            List<ulong> tTemates = SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers;
            for (int i = 0, teamerCount = tTemates.Count; i < teamerCount; ++i)
            {
                ulong teamerUid = tTemates[i];
                bool bReady = IsPlayerReadyByUID(teamerUid);
                if (!bReady)
                {
                    bTeamAllReady = false;
                    break;
                }
            }
            return bTeamAllReady;
        }

        /// <summary>
        /// Counts the entries whose prepared flag is set; for example, flags true, false, true give
        /// 2. It needs mPrepareInfoRsp to have been filled by a prepare notification.
        /// </summary>
        public int GetPreparedPlayerCount()
        {
            int preparedPlayerCount = 0;
            for (int i = 0, playerCount = mPrepareInfoRsp.Count; i < playerCount; i++)
            {
                if (mPrepareInfoRsp[i].prepared)
                {
                    preparedPlayerCount++;
                }
            }
            return preparedPlayerCount;
        }

        public override void Update()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Dispose()
        {
            if (this.mDisposed)
            {
                return;
            }
            this.mDisposed = true;
            base.Dispose();
            RemoveEvents();
            // Handlers are removed first. Then the pending timer and the stored list are released
            // through TryDispose, and its result is written back to each field.
            mTI_OpenSelectHeroPanel = mTI_OpenSelectHeroPanel.TryDispose();
            mPrepareInfoRsp = mPrepareInfoRsp.TryDispose();
            bAllPlayerReady = false;
        }
    }
}
