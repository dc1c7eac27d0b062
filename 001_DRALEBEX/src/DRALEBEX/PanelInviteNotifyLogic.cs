/*
 * Handles incoming match invitations and the replies to accepting or rejecting them. An invite
 * notification passes a chain of filters (addressed to this player, invitations enabled, not in
 * battle, no guide running, setting not set to refuse). It is then queued in the
 * PanelInviteNotifyModel singleton's list, and the invite panel is opened or refreshed. The
 * model's list and current recorder are shared state: the notify handler appends to the list,
 * while the accept response and the error path consume its last entry. On acceptance, team data
 * goes into GlobalData before EnterTeam runs, because EnterTeam reads it back to request member
 * icons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using proto;
using LuaInterface;

namespace DRALEBEX
{
    public class PanelInviteNotifyLogic : BasePanelLogic
    {
        /// <summary>
        /// Set by the first Dispose call so that later calls return early and do not remove the
        /// handlers a second time.
        /// </summary>
        private bool mDisposed = false;

        public PanelInviteNotifyLogic()
        {
        }

        public override void Active()
        {
        }

        /// <summary>
        /// Each handler registered here has a matching Remove in Dispose using the same key and
        /// delegate, so any handler added here needs a matching removal there.
        /// </summary>
        public override void InitEvent()
        {
            SimpleSingleton<BridgeZone>.Instance.Regist(12295u, OnInviteMatchNotify);
            SimpleSingleton<BridgeZone>.Instance.Regist(131339u, OnAgreeInvitationRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(131329u, OnMatchRsp);
            PanelEvents.notifier.Regist("RECEIVE_ROLE_ICON_INFO", OnReceiveFriendDetailInfo);
        }

        private void OnInviteMatchNotify(IExtensible rsp)
        {
            if (!SimpleSingleton<NetworkManager>.HasInstance()) return;

            // The uid comes from the header of the message just received, not from the message
            // body, and is compared with this player's own uid.
            ulong uid = (ulong)SimpleSingleton<NetworkManager>.Instance.GetDecoder().RecvHead.uid;
            DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            if (playerInfo == null) return;

            ulong myUid = playerInfo.GetMyUID();

            if (uid != myUid) return;

            if (!SimpleSingleton<DataManager>.Instance.GlobalData.IsReceiveInvitation
                || SimpleSingleton<DataManager>.Instance.GlobalData.IsInBattleScene())
            {
                return;
            }

            if (SimpleSingleton<GuideManager>.Instance.IsDoingGuide()) return;
            
            // A setting value of 1 means the player refuses invitations, so the notification is
            // dropped silently. When the id is not in the table, GetSettingValueById returns 0 and
            // invitations are accepted.
            int receiveSet = GetSettingValueById(1);
            //未开启接受邀请 自动拒绝
            if (receiveSet == 1) return;

            ClientInviteMatchNofify Rsp = rsp as ClientInviteMatchNofify;
            var myData = SimpleSingleton<PanelInviteNotifyModel>.Instance;

            //检查是否已存在相同的from_uid邀请
            PanelInviteNotifyModel.InvitationRecorder existingInvitation = null;
            // Keeps one entry per inviter. A repeat invitation replaces the old entry and moves it
            // to the end of the list, so [A, B] followed by a new invite from A becomes [B, A].
            existingInvitation = myData.InvitateGameModeList.Find(recorder => recorder.from_uid == Rsp.from_uid);

            //如果已存在，先移除旧的邀请
            if (existingInvitation != null)
            {
                myData.InvitateGameModeList.Remove(existingInvitation);
                existingInvitation = null;
            }

            // Every invitation queued by this handler is typed FRIEND.
            int Type = PanelInviteNotifyModel.InviteType.FRIEND;

            PanelInviteNotifyModel.InvitationRecorder item = new PanelInviteNotifyModel.InvitationRecorder();
            item.GameMode = Rsp.game_mode;
            item.Type = Type;
            item.from_uid = Rsp.from_uid;
            item.match_group_leader_uid = Rsp.match_group_leader_uid;
            item.team_max_count = Rsp.team_max_cnt;
            myData.InvitateGameModeList.Add(item);

            // 请求邀请者的详细信息
            InfoRoleIconInfoMGetReq req = new InfoRoleIconInfoMGetReq();
            // Asks for the inviter's icon info with the cross-zone flag set, and sends only the
            // inviter's uid.
            req.is_account_friend = true; // 开启跨区查询
            req.uid_list.Add(Rsp.from_uid);
            SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ, req);

            //打开UI界面
            if (mView != null && mView.IsOpen())
            {
                (mView as PanelInviteNotifyView).UpdateInvitationView();
            }
            else
            {
                // Binds this logic to the newly shown panel so the view can call back into it. An
                // already open panel is only refreshed and keeps its existing binding.
                mView = UIPanelManager.ShowPanelByTopCanvas("PanelInviteNotifyView");
                mView.mLogic = this;
            }
        }

        /// <summary>
        /// Refreshes the open invite view on every role icon event, whichever uids the event
        /// carries. Nothing happens when no view is open.
        /// </summary>
        private void OnReceiveFriendDetailInfo(ref EventArguments e)
        {
            if (mView != null && mView.IsOpen())
            {
                (mView as PanelInviteNotifyView).UpdateInvitationView();
            }
        }

        /// <summary>
        /// Reads the init value of the settings row with this id from the X_Settings table, or
        /// returns 0 when the id has no row.
        /// </summary>
        public int GetSettingValueById(int id)
        {
            if (TBL.X_Settings.Data.map.ContainsKey(id))
            {
                return TBL.X_Settings.Data.map[id].init;
            }
            return 0;
        }

        /// <summary>
        /// On success with an empty list, the handler clears CurInvitationRecorder and returns
        /// without touching the view. Otherwise it stores GetCurInvitation's result as the current
        /// recorder and removes the list's last entry. It then branches on is_reject. On failure it
        /// hides the panel, shows the error note and also drops the last entry.
        /// </summary>
        private void OnAgreeInvitationRsp(IExtensible rsp)
        {
            TeamMatchAcceptInviteRsp Rsp = rsp as TeamMatchAcceptInviteRsp;
            if (Rsp.ret.ret == 0)
            {
                if (SimpleSingleton<PanelInviteNotifyModel>.Instance.InvitateGameModeList.Count == 0)
                {
                    SimpleSingleton<PanelInviteNotifyModel>.Instance.CurInvitationRecorder = null;
                    return;
                }
                SimpleSingleton<PanelInviteNotifyModel>.Instance.CurInvitationRecorder = SimpleSingleton<PanelInviteNotifyModel>.Instance.GetCurInvitation();
                if (SimpleSingleton<PanelInviteNotifyModel>.Instance.InvitateGameModeList != null &&
                    SimpleSingleton<PanelInviteNotifyModel>.Instance.InvitateGameModeList.Count > 0)
                {
                    SimpleSingleton<PanelInviteNotifyModel>.Instance.InvitateGameModeList.RemoveAt(SimpleSingleton<PanelInviteNotifyModel>.Instance.InvitateGameModeList.Count - 1);
                }
                

                // Accepted path: shows a tip, hides the panel if it is open, and notifies the
                // view. It then copies game mode, mode select type, team size and members into
                // GlobalData before calling EnterTeam.
                if (!Rsp.is_reject)
                {
                    UIPanelManager.ShowTipsWithText(401.GetStringById());
                    if (mView != null)
                    {
                        if (mView.IsOpen())
                        {
                            UIPanelManager.HidePanelByTypeFromStack(mView);
                        }
                        (mView as PanelInviteNotifyView).OnAgreeInvitationRsp();
                    }
                    // The game mode is read from the view when one is bound, otherwise from the
                    // current invitation recorder.
                    uint gameMode = mView != null ? (mView as PanelInviteNotifyView).InvitateGameMode : (uint)SimpleSingleton<PanelInviteNotifyModel>.Instance.CurInvitationRecorder.GameMode;
                    SimpleSingleton<DataManager>.Instance.GlobalData.GameMode = gameMode;
                    SimpleSingleton<DataManager>.Instance.GlobalData.CurModeSelectType = UIGlobalFunction.Instance.GetCurModeSelectType();
                    // The team size always comes from the current recorder, even when the game
                    // mode was read from the view.
                    uint maxTeamCount = SimpleSingleton<PanelInviteNotifyModel>.Instance.CurInvitationRecorder.team_max_count;
                    SimpleSingleton<DataManager>.Instance.GlobalData.TeamerMaxCount = (int)maxTeamCount;
                    // This must be assigned before EnterTeam, because GetMyTeamerIconInfo iterates
                    // MyTeamMembers.
                    SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers = Rsp.team_member_list;
                    EnterTeam();
                }
                else
                {
                    if (mView != null)
                    {
                        (mView as PanelInviteNotifyView).OnRejectInvitationRsp();
                    }
                }
            }
            else
            {
                // Error path: the queued entry is discarded just as on success, so the list
                // shrinks by one on every response while it is non-empty.
                if (mView != null && mView.IsOpen())
                {
                    UIPanelManager.HidePanelByTypeFromStack(mView);
                }
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(Rsp.ret.GetErrorNoteStringById(), true);
                if (SimpleSingleton<PanelInviteNotifyModel>.Instance.InvitateGameModeList != null &&
                    SimpleSingleton<PanelInviteNotifyModel>.Instance.InvitateGameModeList.Count > 0)
                {
                    int index = SimpleSingleton<PanelInviteNotifyModel>.Instance.InvitateGameModeList.Count - 1;
                    SimpleSingleton<PanelInviteNotifyModel>.Instance.InvitateGameModeList.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Requests missing member icons first. If the team panel is already open, it is updated in
        /// place; otherwise every panel on the canvas is hidden and an open event is dispatched for
        /// the team panel.
        /// </summary>
        private void EnterTeam()
        {
            GetMyTeamerIconInfo(); 
            BasePanel createGroundPanel = UIPanelManager.GetPanel("PanelCreateMyGrounpView");
            if (createGroundPanel != null && createGroundPanel.IsOpen())
            {
                (createGroundPanel as PanelCreateMyGrounpView).UpdateView();
            }
            else
            {
                UIPanelManager.HideAllPanelInCanvas();
                PanelEvents.notifier.DispatchCmd("PANEL_CREATE_GROUNP_OPEN", null);
            }
        }

        /// <summary>
        /// Builds one batched request for the team members, excluding self, that have no cached
        /// role details. For example, members [me, X, Y] with only Y cached give uid_list [X]. When
        /// everything is cached, no request is sent.
        /// </summary>
        private void GetMyTeamerIconInfo()
        {
            var req = new InfoRoleIconInfoMGetReq();
            List<ulong> myGrounpMemberList = SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers;
            for (int i = 0, count = myGrounpMemberList.Count; i < count; i++)
            {
                ulong uid = myGrounpMemberList[i];
                if (uid == SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMyUID())
                {
                    continue;
                }
                PbRoleIconInfo roleInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetRoleDetailsByUid(uid);
                if (roleInfo == null)
                {
                    req.uid_list.Add(uid);
                }
            }
            if (req.uid_list.Count > 0)
            {
                req.is_account_friend = true; // 开启跨区查询
                SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ, req);
            }
        }

        /// <summary>
        /// Only a successful response with is_cancel equal to 1 triggers the agree command, and
        /// only when the invite view is open.
        /// </summary>
        private void OnMatchRsp(IExtensible rsp)
        {
            GameMatchRsp Rsp = rsp as GameMatchRsp;

            if (Rsp.ret.ret == 0 && Rsp.is_cancel == 1)
            {
                if (mView != null && mView.IsOpen())
                {
                    (mView as PanelInviteNotifyView).SendAgreeInvitaionCmd();
                }
            }
        }

        void OnOpen(ref EventArguments e)
        {
            Active();
        }

        public override void Update()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Removes the same four handlers that InitEvent registered. The mDisposed guard keeps
        /// repeated calls from removing them again.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            base.Dispose();
            SimpleSingleton<BridgeZone>.Instance.Remove(12295u, OnInviteMatchNotify);
            SimpleSingleton<BridgeZone>.Instance.Remove(131339u, OnAgreeInvitationRsp);
            SimpleSingleton<BridgeZone>.Instance.Remove(131329u, OnMatchRsp);
            PanelEvents.notifier.Remove("RECEIVE_ROLE_ICON_INFO", OnReceiveFriendDetailInfo);
        }
    }
}
