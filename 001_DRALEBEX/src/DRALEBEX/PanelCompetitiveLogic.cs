/*
 * Controls the competitive panel. It opens the panel on the PANEL_COMPETITIVE_OPEN event, stores
 * rank and reward responses from the server in the shared competitive data, and refreshes the view
 * only while it is open. It also runs joining a tournament from the list response: the list dialog
 * hands back the chosen tournament, which is kept in tournamentInfo, and a chain of input dialogs
 * leads to bind or join requests whose replies arrive in bindTwitchRsp and JoinTournamentRsp. A
 * password typed in one dialog is kept in a field so that a later confirm dialog can send it.
 * Handlers registered in InitEvent stay attached until Dispose calls RemoveEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using static DRALEBEX.StateEnum;
using proto;
using ProtoBuf;

namespace DRALEBEX
{
    public class PanelCompetitiveLogic : BasePanelLogic
    {
        /// <summary>
        /// Reference to the competitive data held by the DataManager singleton, taken when the
        /// object is constructed; the two reward handlers write into it.
        /// </summary>
        private DataCompetitive mDataCompetitive = SimpleSingleton<DataManager>.Instance.CompetitiveData;

        /// <summary>
        /// Tournament picked in the list dialog. It is set before any follow-up dialog opens, and
        /// those dialogs and the join request read it from here.
        /// </summary>
        private proto.GameonTournamentInfo tournamentInfo = null;

        private bool mIsDisposed;

        /// <summary>
        /// Password typed in the join dialog and sent later by the confirm dialog. Only
        /// showJoinTips writes it, so on the direct confirm path the value already stored is sent
        /// unchanged.
        /// </summary>
        private string password = string.Empty;

        public PanelCompetitiveLogic() { }

        public override void Active()
        {
            // Shows the view by name and links it back to this logic so the view can reach it.
            mView = UIPanelManager.ShowPanel("PanelCompetitiveView", null);
            mView.mLogic = this;
        }

        /// <summary>
        /// Registers the open and player-info events with the local notifier and the server
        /// response handlers with BridgeZone. Each registration has a matching removal in
        /// RemoveEvent, which lets Dispose detach them all.
        /// </summary>
        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_COMPETITIVE_OPEN", Open);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.GET_RANK_INFO_RSP, OnGetRankInfoRsp);
            PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.MAIN_REDEEM_RANK_SETTLEMENTS_RSP, GetDivitionData);            
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.MAIN_REDEEM_RANK_WEEK_REWARDS_RSP, GetWeekRewardRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.GET_GAMEON_LIST_RSP, getGameOnListRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.BIND_TWITCH_RSP, bindTwitchRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.JOIN_TOURNAMENT_RSP, JoinTournamentRsp);
        }
        /// <summary>
        /// Detaches each handler that InitEvent attached, with the same event or command paired to
        /// the same method; Dispose calls it.
        /// </summary>
        public void RemoveEvent()
        {
            PanelEvents.notifier.Remove("PANEL_COMPETITIVE_OPEN", Open);
            SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.GET_RANK_INFO_RSP, OnGetRankInfoRsp);
            PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
            SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.MAIN_REDEEM_RANK_WEEK_REWARDS_RSP, GetWeekRewardRsp);
            SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.MAIN_REDEEM_RANK_SETTLEMENTS_RSP, GetDivitionData);
            SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.GET_GAMEON_LIST_RSP, getGameOnListRsp);
            SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.BIND_TWITCH_RSP, bindTwitchRsp);
            SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.JOIN_TOURNAMENT_RSP, JoinTournamentRsp);
        }

        /// <summary>
        /// Handles the tournament list reply by opening the list dialog with localized texts and
        /// the received tournaments. A missing reply or a null list returns early and no dialog is
        /// shown.
        /// </summary>
        public void getGameOnListRsp(IExtensible rsp)
        {
            var data = rsp as MainGetGameonTournamentListRsp;
            if (data == null)
            {
                return;
            }

            if(data.tournament_list == null)
            {
                return;
            }

            List<proto.GameonTournamentInfo> getDatas = data.tournament_list;
            PanelTipsGameOnListParam mParams = PanelTipsGameOnListParam.Get();
            mParams.Title = ExtensionMethods.GetStringById(375);
            mParams.Content = ExtensionMethods.GetStringById(6005);
            mParams.MessageTips = ExtensionMethods.GetStringById(11010);
            mParams.mTournaments = getDatas;
            // Choosing a tournament works like this: with no linked account, the bind dialog opens
            // first. With a linked account and no access, the password dialog opens before the
            // confirm dialog. With a linked account and access, the confirm dialog opens
            // directly.
            mParams.BtnOkAction = (proto.GameonTournamentInfo info) =>
            {
                // Stored before branching because every follow-up dialog and the final join
                // request read tournamentInfo, not this lambda's argument.
                tournamentInfo = info;
                proto.PbRoleInfo role = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo;
                if (role.extended_info.is_link_twitch_account)
                {
                    if (!info.have_access)
                    {
                        showJoinTips();
                    }
                    else
                    {
                        showMakeSureTips();
                    }
                }
                else
                {
                    showBindTips();
                }
                
            };
            UIPanelManager.ShowGameOnListTips(mParams);
        }

        /// <summary>
        /// Handles the bind reply. A nonzero ret shows a failure tip. Zero shows a success tip and
        /// sets the local flag, so a later pick in the list goes past the bind dialog.
        /// </summary>
        public void bindTwitchRsp(IExtensible rsp)
        {
            MainLinkTwitchAccountRsp data = rsp as MainLinkTwitchAccountRsp;
            if (data == null || data.ret == null)
                return;
            if (data.ret.ret != 0)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(15024));
            }
            else
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(11034));
                proto.PbRoleInfo role = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo;
                // Updated on the local role info, which is the object the list dialog's callback
                // checks.
                role.extended_info.is_link_twitch_account = true;
            }
        }
        /// <summary>
        /// Handles the join reply. A nonzero ret shows an error tip. Otherwise
        /// JOIN_TOURNAMENT_SUCCESS is dispatched with the tournament id so that other listeners can
        /// react.
        /// </summary>
        public void JoinTournamentRsp(IExtensible rsp)
        {
            proto.MainActiveGameOnTournamentRsp data = rsp as proto.MainActiveGameOnTournamentRsp;
            if (data == null || data.ret == null)
            {
                return;
            }
            if (data.ret.ret != 0)
            {
                //弹出口令错误
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(15025));
            }
            else
            {
                PanelEvents.notifier.DispatchCmd("JOIN_TOURNAMENT_SUCCESS", data.tournament_id);
            }
        }

        /// <summary>
        /// Opens the input dialog with a text field. The entered code goes into a bind request, and
        /// its reply is handled by bindTwitchRsp.
        /// </summary>
        private void showBindTips()
        {
            UIPanelManager.ShowGameOnInputCodeTips(new PanelTipsGameOnInputCodeParam()
            {
                MessageTips = ExtensionMethods.GetStringById(15021),
                HintTips = ExtensionMethods.GetStringById(3003),
                info = tournamentInfo,
                showInputField = true,
                BtnOkAction = (string code) =>
                {
                    proto.MainLinkTwitchAccountReq request = new proto.MainLinkTwitchAccountReq();
                    request.code = code;
                    NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.BIND_TWITCH_REQ, E_NetZoneCmd.BIND_TWITCH_RSP, request);
                }
            });
        }
        /// <summary>
        /// Opens the input dialog for the password. On OK it only stores the text and chains to the
        /// confirm dialog, so no request is sent at this step.
        /// </summary>
        private void showJoinTips()
        {
            UIPanelManager.ShowGameOnInputCodeTips(new PanelTipsGameOnInputCodeParam()
            {
                MessageTips = ExtensionMethods.GetStringById(15010),
                HintTips = ExtensionMethods.GetStringById(3003),
                info = tournamentInfo,
                showInputField = true,
                BtnOkAction = (string password) =>
                {
                    // this. is required because the lambda parameter has the same name as the
                    // field and hides it.
                    this.password = password;
                    showMakeSureTips();
                }
            });
        }
        /// <summary>
        /// Opens the dialog without an input field. On OK it ignores the lambda's argument and
        /// sends the stored password with tournamentInfo's id; the reply is handled by
        /// JoinTournamentRsp.
        /// </summary>
        private void showMakeSureTips()
        {
            UIPanelManager.ShowGameOnInputCodeTips(new PanelTipsGameOnInputCodeParam()
            {
                MessageTips = ExtensionMethods.GetStringById(15022),
                HintTips = ExtensionMethods.GetStringById(3003),
                info = tournamentInfo,
                showInputField = false,
                BtnOkAction = (string password) =>
                {
                    proto.MainActiveGameOnTournamentReq request = new proto.MainActiveGameOnTournamentReq();
                    request.password = this.password;
                    request.tournament_id = tournamentInfo.tournament_id;
                    NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.JOIN_TOURNAMENT_REQ, E_NetZoneCmd.JOIN_TOURNAMENT_RSP, request);
                }
            });
        }

        /// <summary>
        /// Opens the panel when the event fires; the event arguments are not read.
        /// </summary>
        void Open(ref EventArguments e)
        {
            Active();
        }

        /// <summary>
        /// On ret 0, stores the role list as the global rank and redraws the rank view if the panel
        /// is open. Any other code shows the error text for that ret.
        /// </summary>
        void OnGetRankInfoRsp(IExtensible rsp)
        {
            GetRankInfoRsp data = rsp as GetRankInfoRsp;

            if (data.ret.ret == 0)
            {
                SimpleSingleton<DataManager>.Instance.CompetitiveData.GlobalRank = data.role_list;
                if (mView != null && mView.IsOpen())
                {
                    (mView as PanelCompetitiveView).UpdateRankView(data);
                }
            }
            else
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetErrorNoteStringById(data.ret));
            }
        }

        /// <summary>
        /// On success, stores the season rewards and, if the panel is open, shows the settlement
        /// note with true. Otherwise it shows the error text for the returned ret.
        /// </summary>
        void GetDivitionData(IExtensible rsp)
        {
            var data = rsp as RedeemRankSettlementsRsp;
            if (data != null && data.ret.ret == 0)
            {
                mDataCompetitive.SettlementRewards = data.seasons_rewards;

                if (mView != null && mView.IsOpen())
                {
                    (mView as PanelCompetitiveView).ShowSettlementRewardNote(true);
                }
            }
            else
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetErrorNoteStringById(data.ret));
            }
        }

        /// <summary>
        /// On success, keeps the whole week reward reply and shows the same note with false, unlike
        /// the settlement handler's true. Otherwise it shows the error text.
        /// </summary>
        void GetWeekRewardRsp(IExtensible rsp)
        {
            RedeemRankWeekRewardsRsp data = rsp as RedeemRankWeekRewardsRsp;
            if (data != null && data.ret.ret == 0)
            {
                mDataCompetitive.WeekRewardsData = data;

                if (mView != null && mView.IsOpen())
                {
                    (mView as PanelCompetitiveView).ShowSettlementRewardNote(false);
                }
            }
            else
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetErrorNoteStringById(data.ret));
            }
        }

        /// <summary>
        /// Refreshes the view on player info changes only while it is open; when the panel is
        /// closed the event is ignored.
        /// </summary>
        void OnUpdatePlayerInfo(ref EventArguments e)
        {
            if (mView != null && mView.IsOpen())
            {
                (mView as PanelCompetitiveView).Update();
            }
        }

        /// <summary>
        /// Writes the team size into global data and sets GameMode to the value that
        /// E_ConstantValue.GetIntValue returns for 56.
        /// </summary>
        public void SetGameModeData(int teamerCount)
        {
            DataGlobal globalData = SimpleSingleton<DataManager>.Instance.GlobalData;
            globalData.TeamerMaxCount = teamerCount;

            SimpleSingleton<DataManager>.Instance.GlobalData.GameMode = (uint)E_ConstantValue.GetIntValue(56);
        }

        public override void Update() { }

        public override void OnDestroy() { base.OnDestroy(); }

        /// <summary>
        /// The mIsDisposed guard makes repeated calls do nothing, so RemoveEvent runs only once.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }

            mIsDisposed = true;
            base.Dispose();
            RemoveEvent();
        }
    }
}
