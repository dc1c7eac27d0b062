/*
 * Drives the team-forming panel. It opens the panel view when the PANEL_CREATE_GROUNP_OPEN event
 * fires. It also reacts to team server messages that InitEvent registers on the BridgeZone
 * singleton. The team roster is kept in the shared DataManager GlobalData: the join notification
 * replaces MyTeamMembers and then chooses reject, disband, enter or exit handling from the new
 * list and from whether the local player is in it. Disbanding, exiting and successful cancel,
 * reset or quit responses all end in ClearTeamRecord, which empties that list and zeroes
 * TeamerMaxCount. Dispose removes every listener that InitEvent added, and it does this only once.
 */
using UnityEngine;
using proto;
using DRALEBEX;
using ProtoBuf;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class PanelCreateMyGrounpLogic : BasePanelLogic
    {
        /// <summary>
        /// Set on the first Dispose call, so later calls return early and do not remove the
        /// listeners twice.
        /// </summary>
        bool mDisposed = false;

        public PanelCreateMyGrounpLogic()
        {
        }

        public override void Active()
        {

            // The view that ShowPanel returns is kept in mView. Most handlers below check that it
            // is non-null and open before they touch it, so events that arrive while the panel is
            // closed are ignored or handled without UI.
            mView = UIPanelManager.ShowPanel("PanelCreateMyGrounpView", null);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_CREATE_GROUNP_OPEN", OnOpen);
            PanelEvents.notifier.Regist("RECEIVE_ROLE_ICON_INFO", UpdateFriendsListView);

            // Network handlers are keyed by zone command on the BridgeZone singleton. Dispose
            // removes these same six.
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.TEAM_MATCH_INVITE_RSP, OnInviteRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.CLIENT_TEAM_MATCH_JOIN_NOTIFY, OnTeamMatchJoinNotify);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.TEAM_MATCH_KICKOUT_RSP, OnTeamMatchKickOutRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.TEAM_MATCH_RESET_RSP, OnTeamMatchResetRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.TEAM_MATCH_CANCEL_RSP, OnTeamMatchCancelRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.TEAM_MATCH_QUIT_RSP, OnTeamMatchQuitRsp);

            PanelEvents.notifier.Regist("GET_CHAT_MESSAGE", OnMsgBack);
        }



        /// <summary>
        /// Forwards a pushed chat message to the open panel's chat list. The event param is cast
        /// directly to ClientPushChat, so GET_CHAT_MESSAGE must carry that type.
        /// </summary>
        void OnMsgBack(ref EventArguments e)
        {

            if (mView == null || !mView.IsOpen())
            {
                return;
            }
            ClientPushChat cClientPushChat = (ClientPushChat)e.param;

            // Only chat_type 8 goes to this panel; every other type is dropped.
            if (cClientPushChat.chat_type != 8u)
            {
                return;
            }

            //创建队伍的聊天框返回
            PanelCreateMyGrounpView createView1 = mView as PanelCreateMyGrounpView;
            createView1.AddMsg(cClientPushChat);
        }


        /// <summary>
        /// A ret of 0 shows the success text with id 399; any other code goes through
        /// ShowErrorNote.
        /// </summary>
        void OnInviteRsp(IExtensible rsp)
        {

            ProtoBuf.IExtensible ex = rsp as ProtoBuf.IExtensible;
            TeamMatchInviteRsp iRsp = ex as TeamMatchInviteRsp;
            if (iRsp.ret.ret == 0)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(399));

            }
            else
            {
                ShowErrorNote(iRsp);
            }

        }

        /// <summary>
        /// Turns the response's ret code into an error note id. Only -2115 is remapped; every other
        /// code is looked up as it is.
        /// </summary>
        void ShowErrorNote(TeamMatchInviteRsp rsp)
        {
            int errorCode = rsp.ret.ret;

            if (errorCode == -2115)
            {
                ulong uid = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMyUID();

                // When the punished player is the local one, the id is offset by the local
                // punishment type; for example, a PunishmentType of 3 gives 2503. If a teammate is
                // the one punished, the id is always plain 2500.
                if (rsp.punish_uid == uid)
                {
                    StateEnum.PunishMentData punishMentData = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPunishmentData();
                    errorCode = 2500 + (int)punishMentData.PunishmentType;
                }
                else
                {

                    errorCode = 2500;
                }
            }

            UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(errorCode), true, false, 0);

        }

        /// <summary>
        /// Acts only when the uid in the packet header matches the local player. It then stores the
        /// new member list and dispatches to reject, disband, enter or exit handling.
        /// </summary>
        void OnTeamMatchJoinNotify(IExtensible rsp)
        {
            ClientTeamMatchJoinNofity joinNotify = rsp as ClientTeamMatchJoinNofity;

            if (!SimpleSingleton<NetworkManager>.HasInstance())
            {
                return;
            }

            // The uid is taken from the header of the last decoded packet, not from the message
            // body.
            ulong uid = (ulong)SimpleSingleton<NetworkManager>.Instance.GetDecoder().RecvHead.uid;

            if (SimpleSingleton<DataManager>.Instance.PlayerInfo == null)
                return;

            ulong myUid = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMyUID();

            // Notifications for any other uid are ignored, and the stored team stays unchanged.
            if (uid != myUid)
            {
                return;
            }

            DataGlobal globalData = SimpleSingleton<DataManager>.Instance.GlobalData;
            uint stateVal = globalData.CurGameState;
            if (joinNotify != null)
            {
                // This early return leaves MyTeamMembers untouched. It happens when the list is
                // empty, the panel is open, and the only recorded member is GameConfig.uid.
                if (joinNotify.team_member_list.Count == 0 && mView != null && mView.IsOpen() && globalData.MyTeamMembers.Count == 1
                && globalData.MyTeamMembers[0] == GameConfig.uid)
                {

                    //单排队伍人数从1 => 0,当前已经单排状态，说明是自己的motifynotify回来了。
                    return;

                }

                // The list object from the message replaces the stored one. Later Contains checks
                // and ClearTeamRecord therefore act on this same list.
                globalData.MyTeamMembers = joinNotify.team_member_list;

                // A reject still overwrites the member list above before the rejection tip is
                // shown.
                if (joinNotify.is_reject)
                {
                    ReceiveRejectNotify(joinNotify);

                }
                else
                {
                    //处理队伍消息，是退出队伍还是进入队伍

                    if (mView != null && mView.IsOpen())
                    {
                        // Reached only while the panel is open; when it is closed, the new list is
                        // stored but the UI does not change. An empty list means disband;
                        // otherwise, whether myUid is in the list chooses enter or exit.
                        if (joinNotify.team_member_list.Count == 0)
                        {
                            //解散队伍
                            CancelTeam();
                        }
                        else
                        {
                            if (globalData.MyTeamMembers.Contains(myUid))
                            {
                                //进入队伍
                                EnterTeam();
                            }
                            else
                            {
                                //退出队伍
                                ExitTeam();
                            }

                        }
                    }
                }


            }
        }

        /// <summary>
        /// Builds a tip from format string 169 with the rejecting player's name, then adds the
        /// reject message on a new line. Nothing is shown if the panel is closed or that player's
        /// role details are not cached.
        /// </summary>
        void ReceiveRejectNotify(ClientTeamMatchJoinNofity rsp)
        {
            if (mView != null && mView.IsOpen())
            {

                ulong uid = rsp.from_uid;
                PbRoleIconInfo info = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetRoleDetailsByUid(uid);

                if (info == null)
                {
                    return;
                }

                string getString = ExtensionMethods.GetStringById(169);
                getString = string.Format(getString, info.name) + "\n" + rsp.reject_msg;

                UIPanelManager.ShowTipsWithoutBtnForCanvas2(getString, true, false, 0);

            }
        }


        //解散队伍
        void CancelTeam()
        {

            // The order is: hide this panel, open the main panel, show text 174, and only then
            // clear the stored team and the match data.
            if (mView != null && mView.IsOpen())
            {
                UIPanelManager.HidePanelByTypeFromStack(mView, true);

            }
            PanelEvents.notifier.DispatchCmd("PANEL_MAIN_OPEN", null);
            UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetStringById(174), true, false, 0);

            ClearTeamRecord();
            SimpleSingleton<GlobalFunction>.Instance.ClearMatchData();
        }

        //进入队伍
        void EnterTeam()
        {
            // Requests icon info for teammates who are not cached yet. When RECEIVE_ROLE_ICON_INFO
            // arrives, UpdateFriendsListView refreshes the open view again.
            GetMyTeamerIconInfo();

            if (mView != null && mView.IsOpen())
            {
                PanelCreateMyGrounpView createView = mView as PanelCreateMyGrounpView;
                createView.UpdateView();
            }
            else
            {
                // With the panel closed, every panel in the canvas is hidden. Dispatching the open
                // event then goes back through OnOpen and Active to show this panel.
                UIPanelManager.HideAllPanelInCanvas(false);
                PanelEvents.notifier.DispatchCmd("PANEL_CREATE_GROUNP_OPEN", null);

            }
        }

        //退出队伍
        void ExitTeam()
        {
            // Shows text 170 and clears the stored team. It then opens the main panel and sets the
            // game state to main panel before hiding this panel if it is open.
            UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(170));


            ClearTeamRecord();
            PanelEvents.notifier.DispatchCmd("PANEL_MAIN_OPEN", null);
            SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);

            if (mView != null && mView.IsOpen())
            {
                UIPanelManager.HidePanelByTypeFromStack(mView, true);

            }

        }

        //获取角色头像信息
        void GetMyTeamerIconInfo()
        {

            // Builds one batch request that lists every teammate uid, other than the local player,
            // with no cached role details. For example, members [me, A, B] with A cached send
            // uid_list [B]. If the list stays empty, no request is sent.
            InfoRoleIconInfoMGetReq iRspCmd = new InfoRoleIconInfoMGetReq();

            List<ulong> myTeamMember = SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers;
            for (int i = 0, iMax = myTeamMember.Count; i < iMax; ++i)
            {
                ulong uid = myTeamMember[i];
                if (uid == SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMyUID())
                {
                    continue;
                }

                PbRoleIconInfo info = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetRoleDetailsByUid(uid);

                if (info == null)
                {
                    iRspCmd.uid_list.Add(uid);
                }

            }
            if (iRspCmd.uid_list.Count > 0)
            {
                iRspCmd.is_account_friend = true;

                SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ, iRspCmd);
            }
        }


        /// <summary>
        /// Success shows text 180. Failure shows the error note for the ret object, whether or not
        /// the panel is open.
        /// </summary>
        void OnTeamMatchKickOutRsp(IExtensible rsp)
        {
            TeamMatchKickoutRsp tRsp = rsp as TeamMatchKickoutRsp;
            if (tRsp.ret.ret == 0)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(180));

            }
            else
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(tRsp.ret), true, false, 0);

            }
        }

        void OnTeamMatchCancelRsp(IExtensible rsp)
        {
            // Cancel, reset and quit responses are acted on only while this panel is closed; while
            // it is open they return at once.
            if (mView != null && mView.IsOpen())
            {
                return;
            }

            TeamMatchCancelRsp cRsp = rsp as TeamMatchCancelRsp;
            // Success clears the stored team and returns the game state to the main panel. Failure
            // shows the error note.
            if (cRsp.ret.ret == 0)
            {
                ClearTeamRecord();
                SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);

            }
            else
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(cRsp.ret), true, false, 0);

            }
        }

        void OnTeamMatchResetRsp(IExtensible rsp)
        {
            if (mView != null && mView.IsOpen())
            {
                return;
            }

            TeamMatchResetRsp rRsp = rsp as TeamMatchResetRsp;
            // Same as the cancel response, except that a failure shows nothing.
            if (rRsp.ret.ret == 0)
            {
                ClearTeamRecord();
                SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);

            }
        }

        void OnTeamMatchQuitRsp(IExtensible rsp)
        {
            if (mView != null && mView.IsOpen())
            {
                return;
            }

            TeamMatchQuitRsp qRsp = rsp as TeamMatchQuitRsp;
            // Same as the reset response: success clears the team and returns to the main panel
            // state, and failure is silent.
            if (qRsp.ret.ret == 0)
            {
                ClearTeamRecord();
                SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);

            }
        }

        /// <summary>
        /// Empties the shared member list in place and sets TeamerMaxCount to 0. Because the list
        /// object itself is cleared, anything else that holds a reference to it sees it empty too.
        /// </summary>
        void ClearTeamRecord()
        {
            DataGlobal globalData = SimpleSingleton<DataManager>.Instance.GlobalData;
            globalData.MyTeamMembers.Clear();
            globalData.TeamerMaxCount = 0;
        }

        public override void Update()
        {
        }

        public override void OnDestroy()
        {

            base.OnDestroy();
        }

        /// <summary>
        /// Refreshes the open panel's member display when role icon info arrives. It does nothing
        /// while the panel is closed.
        /// </summary>
        void UpdateFriendsListView(ref EventArguments e)
        {

            if (mView != null && mView.IsOpen())
            {
                PanelCreateMyGrounpView createView = mView as PanelCreateMyGrounpView;
                createView.UpdateView();
            }
        }

        /// <summary>
        /// Each open event calls Active, which shows the panel again and reassigns mView.
        /// </summary>
        void OnOpen(ref EventArguments e)
        {
            Active();
        }

        /// <summary>
        /// base.Dispose runs first, then the listeners are removed. The null check and the
        /// HasInstance check let teardown proceed even after those singletons are gone.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
                return;

            mDisposed = true;
            base.Dispose();

            if (PanelEvents.notifier != null)
            {
                PanelEvents.notifier.Remove("PANEL_CREATE_GROUNP_OPEN", OnOpen);
                PanelEvents.notifier.Remove("RECEIVE_ROLE_ICON_INFO", UpdateFriendsListView);
                PanelEvents.notifier.Remove("GET_CHAT_MESSAGE", OnMsgBack);

            }

            if (SimpleSingleton<BridgeZone>.HasInstance())
            {
                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.TEAM_MATCH_INVITE_RSP, OnInviteRsp);
                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.CLIENT_TEAM_MATCH_JOIN_NOTIFY, OnTeamMatchJoinNotify);
                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.TEAM_MATCH_KICKOUT_RSP, OnTeamMatchKickOutRsp);
                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.TEAM_MATCH_CANCEL_RSP, OnTeamMatchCancelRsp);
                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.TEAM_MATCH_QUIT_RSP, OnTeamMatchQuitRsp);
                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.TEAM_MATCH_RESET_RSP, OnTeamMatchResetRsp);
            }

        }
    }
}
