/*
 * Shows an incoming team-match invitation taken from the newest entry of
 * PanelInviteNotifyModel.Instance.InvitateGameModeList and sends the player's answer as a
 * TeamMatchAcceptInviteReq. OnShow calls UpdateInvitationView, which copies the inviter uid, game
 * mode and leader uid into fields. AgreeInvitation, RejectInvitation and ClosePanel then build
 * their requests from those fields. Agreeing goes through the model's isAgreeInvitationState flag,
 * so SendAgreeInvitaionCmd sends at most one accept per agree click, and it can also be called
 * later from outside when the player first has to leave matching. The response handlers show the
 * next queued invitation, hide the panel, or send a reject for the newest recorded invitation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using proto;

namespace DRALEBEX
{

    /// <summary>
    /// Holds two sub-views under Bg. The invitation zone has accept and ignore buttons, and the
    /// ignore zone has a reason dropdown. ShowRejectView and UpdateInvitationView switch between
    /// them by toggling mInvitationView and mRejectView.
    /// </summary>
    public class PanelInviteNotifyView : BasePanelAdapter
    {
        #region control display component
        private Text mTopText;
        private Image mPlayerIcon;
        private Text mPlayerName;
        private Text mRankName;
        private Image mRankIcon;

        //所有组队邀请相关的物品
        private GameObject mInvitationView;
        private GameObject mBtnOk;
        private GameObject mBtnCancel;
        private Text mInviteNote;

        //玩家忽略
        private GameObject mRejectView;
        private GameObject mBtnSendRejectCmd;
        /// <summary>
        /// Reason input. Init caps its typed length at GameConfig.MAX_LENGTH_REJECT_REASION, the
        /// same limit that RejectInvitation and ClosePanel check before sending.
        /// </summary>
        private UGUIInputDropDown mDropDownReasionChoices;
        private Text mResionNote;
        //玩家角色详细信息
        private PbRoleIconInfo roleInfo = null;

        //组队邀请Uid
        private UInt64 mInvitationFromUid = 0;

        //队长的组队Id
        private UInt64 mCurMatchTeamId = 0;

        //忽略理由
        private string rejectReasion = string.Empty;

        //邀请玩法
        public UInt32 InvitateGameMode = 0;

        private GameObject mBtnClose;
        #endregion
        public PanelInviteNotifyView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_INVITE_NOTITY);
        }
        public override int GetPanelID()
        {
            return (int)EPanelType.PanelInviteNotifyView;
        }

        /// <summary>
        /// Looks up child components by path under the prefab root. InitEvent attaches handlers to
        /// the button objects found here, so it relies on Init having run first.
        /// </summary>
        public override void Init()
        {
            mTopText = this.GetChildUIScript<Text>("Bg/root/TopName");
            mPlayerIcon = this.GetChildUIScript<Image>("Bg/Icon");
            mPlayerName = this.GetChildUIScript<Text>("Bg/Name");
            mRankName = this.GetChildUIScript<Text>("Bg/RankLevel/RankName");
            mRankIcon = this.GetChildUIScript<Image>("Bg/RankLevel");

            mBtnClose = FindChildObj("Bg/BtnClose");


            //组队邀请
            mInvitationView = FindChildObj("Bg/InviteZone");
            mBtnOk = FindChildObj("Bg/InviteZone/BtnOk");
            mBtnCancel = FindChildObj("Bg/InviteZone/BtnCancel");
            mInviteNote = this.GetChildUIScript<Text>("Bg/InviteZone/Note");

            //玩家忽略
            mRejectView = FindChildObj("Bg/IgnoreInviteZone");
            mBtnSendRejectCmd = FindChildObj("Bg/IgnoreInviteZone/BtnOk");
            mDropDownReasionChoices = this.GetChildUIScript<UGUIInputDropDown>("Bg/IgnoreInviteZone/InputDropDown");
            mDropDownReasionChoices.MaxCharCount = GameConfig.MAX_LENGTH_REJECT_REASION;
            mResionNote = this.GetChildUIScript<Text>("Bg/IgnoreInviteZone/Note");
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        public override void InitEvent()
        {
            // Cancel sends nothing by itself. It only swaps to the ignore view, where
            // mBtnSendRejectCmd sends the reject.
            UGUIClickHandler.Get(mBtnCancel).onPointerClick += ShowRejectView;
            UGUIClickHandler.Get(mBtnOk).onPointerClick += AgreeInvitation;
            UGUIClickHandler.Get(mBtnClose).onPointerClick += ClosePanel;

            UGUIClickHandler.Get(mBtnSendRejectCmd).onPointerClick += RejectInvitation;

            InitRejectDropDownOptions();
            InitComponentText();
        }

        /// <summary>
        /// 改变理由
        /// </summary>
        /// <param name="str"></param>
        private void ReasionInputStrChanged(string str)
        {
            rejectReasion = str;
        }

        /// <summary>
        /// Button, note and placeholder texts come from the text table by numeric id. The note
        /// receives the reason length limit as its format argument.
        /// </summary>
        private void InitComponentText()
        {
            //根据表格初始化文本
            mBtnOk.GetComponentInChildren<Text>().SetTextById(173);
            mBtnCancel.GetComponentInChildren<Text>().SetTextById(172);
            mResionNote.SetTextById(168, GameConfig.MAX_LENGTH_REJECT_REASION.ToString());
            mBtnSendRejectCmd.GetComponentInChildren<Text>().SetTextById(171);
            this.GetChildUIScript<Text>(
                "Bg/IgnoreInviteZone/InputDropDown/InputField/Placeholder").SetTextById(3003);
        }

        /// <summary>
        /// 关闭主界面
        /// </summary>
        /// <returns></returns>
        private bool ClosePanel(GameObject obj, PointerEventData data)
        {
            // Closing counts as declining. A reject request is built with the dropdown's current
            // message, and is_self_msg is the inverse of the flag that GetDefaultMsg writes back.
            TeamMatchAcceptInviteReq cmd = new TeamMatchAcceptInviteReq();
            cmd.from_uid = mInvitationFromUid;
            cmd.is_reject = true;
            //恢复默认的拒绝原因
            bool bDefault = false;
            cmd.reject_msg = mDropDownReasionChoices.GetDefaultMsg(ref bDefault);
            cmd.is_self_msg = !bDefault;

            int charMax = GameConfig.MAX_LENGTH_REJECT_REASION;
            int curCharNum = UIGlobalFunction.Instance.GetCharCount(cmd.reject_msg);
            // An over-long message skips the send, but the panel is hidden either way. For
            // example, with a limit of 20 and a count of 25 from GetCharCount, no request goes out
            // and the panel still closes.
            if (curCharNum <= charMax)
            {
                //点击×代表拒绝这次邀请
                NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.TEAM_MATCH_ACCEPT_INVITE_REQ, E_NetZoneCmd.TEAM_MATCH_ACCEPT_INVITE_RSP, cmd);
            }
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            return true;
        }

        /// <summary>
        /// 打开这个界面之前可能会发生一些前置条件
        /// </summary>
        /// <returns></returns>
        public void UpdateInvitationView()
        {
            // The newest invitation is the last list entry; with three queued, index aCount - 1 =
            // 2 is read. Count must be above zero when this runs, and OnRejectInvitationRsp checks
            // it before calling.
            int aCount = PanelInviteNotifyModel.Instance.InvitateGameModeList.Count;
            PanelInviteNotifyModel.InvitationRecorder recorder = PanelInviteNotifyModel.Instance.InvitateGameModeList[(int)(aCount - 1)];

            if (recorder == null)
            {
                return;
            }

            // Every refresh returns to the invitation sub-view, even if the previous invitation
            // was left on the ignore view.
            mInvitationView.SetActive2(true);
            mRejectView.SetActive2(false);
            // The accept and reject requests read these fields later. OnHide and a sent
            // RejectInvitation reset the uids to 0.
            mInvitationFromUid = recorder.from_uid;
            InvitateGameMode = recorder.GameMode;
            mCurMatchTeamId = recorder.match_group_leader_uid;
            mTopText.SetTextById(283);
            roleInfo = DataManager.Instance.PlayerInfo.GetRoleDetailsByUid(mInvitationFromUid);
            // Without role details for the inviter, the method stops here. Icon, name, rank and
            // note then keep whatever an earlier fill left in them.
            if (roleInfo == null)
            {
                return;
            }


            mPlayerIcon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int)roleInfo.image_id);
            mPlayerName.SetText(roleInfo.name);

            // The callback checks IsOpen and reads roleInfo at the moment it runs rather than
            // capturing values. So a run while the panel is hidden, after OnHide has cleared
            // roleInfo, returns early.
            mRankName.AddLansChangeListenerAndInvoke(
            (text) =>
            {
                if (IsOpen() == false) return;
                var rankdata = UIGlobalFunction.Instance.GetRankData(roleInfo.rank_level);
                // When no rank data exists for the level, the text with id 63094 replaces the
                // division name and the rank icon is hidden.
                if (rankdata != null)
                {
                    text.SetText(UIGlobalFunction.Instance.GetDivitionName(roleInfo.rank_level));
                    mRankIcon.gameObject.SetActive2(true);
                    mRankIcon.sprite = UIGlobalFunction.Instance.GetDivitionIcon(rankdata.icon);
                    // 库里表格有修改，背景图片修改后需要适配移动位置，不想改表格，就在代码里修改吧
                    mRankIcon.transform.SetLocalPositionX(0);
                }
                else
                {
                    string strNoRankLv = 63094.GetStringById();
                    mRankName.SetText(strNoRankLv);
                    mRankIcon.gameObject.SetActive2(false);
                    // 库里表格有修改，背景图片修改后需要适配移动位置，不想改表格，就在代码里修改吧
                    mRankIcon.transform.SetLocalPositionX(-78);
                }
            });

            TBL.X_GameMode.Data.Values gameMode = null;
            // The invite note is only written when the game mode is found in the X_GameMode table;
            // otherwise mInviteNote keeps its previous text.
            if (TBL.X_GameMode.Data.map.TryGetValue((int)InvitateGameMode, out gameMode))
            {
                string name = gameMode.modeName.GetStringById();
                string note = string.Format(167.GetStringById(), name);

                //添加跨服
                var secondZoneID = roleInfo.zone;
                var mainZoneID = DataManager.Instance.PlayerInfo.GetCurMatchServerZoneid();
                // An inviter zone that differs from the current match server's zone appends a
                // second line of text to the note.
                bool isCrossGameZone = (secondZoneID != mainZoneID);
                if (isCrossGameZone)
                {
                    note += "\n" + 811.GetStringById();
                }

                mInviteNote.SetText(note);
            }
        }

        //玩家同意邀请
        private bool AgreeInvitation(GameObject obj, PointerEventData data)
        {
            // The flag is set before the branches so that a deferred SendAgreeInvitaionCmd call
            // still sees the agreement.
            PanelInviteNotifyModel.Instance.isAgreeInvitationState = true;//标记玩家同意邀请
            // While matching, a match request with argument 1 is sent and the method returns
            // without accepting. The accept is left to a later SendAgreeInvitaionCmd call, which
            // the still-set flag allows.
            if (DataManager.Instance.GlobalData.CurLoginScenePanelID == ECurLoginSceneState.MATCHING_VIEW)
            {
                //当前玩家在匹配中，不允许玩家接收邀请
                GlobalFunction.Instance.SendMatchReq(1);
                return true;
            }
            else if (DataManager.Instance.GlobalData.CurLoginScenePanelID == ECurLoginSceneState.CREATE_GROUNP_VIEW)
            {
                //退出自己当前的匹配
                TeamMatchQuitReq cmd = new TeamMatchQuitReq();
                // From the group-building view, the player's own team match is quit first, and
                // then the accept is sent right away.
                NetworkManager.Instance.SendCmd(E_NetZoneCmd.TEAM_MATCH_QUIT_REQ, cmd);
            }
            SendAgreeInvitaionCmd();
            return true;
        }

        //同一发送邀请命令
        public void SendAgreeInvitaionCmd()
        {
            // The flag is cleared before sending, so repeated calls after one agree click produce
            // a single request.
            if (PanelInviteNotifyModel.Instance.isAgreeInvitationState == true)
            {
                PanelInviteNotifyModel.Instance.isAgreeInvitationState = false;//标记玩家同意邀请
                TeamMatchAcceptInviteReq cmd = new TeamMatchAcceptInviteReq();
                cmd.from_uid = mInvitationFromUid;
                // The accept carries the leader uid copied in UpdateInvitationView; the reject
                // requests built in RejectInvitation and ClosePanel do not set it.
                cmd.match_group_leader_uid = mCurMatchTeamId;
                NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.TEAM_MATCH_ACCEPT_INVITE_REQ, E_NetZoneCmd.TEAM_MATCH_ACCEPT_INVITE_RSP, cmd);
            }
        }

        //显示忽律邀请面板
        private bool ShowRejectView(GameObject obj, PointerEventData data)
        {
            //显示忽略邀请的界面
            mInvitationView.SetActive2(false);
            // Swaps the visible sub-view; the invitation stays in the fields until a reject is
            // sent or the panel hides.
            mRejectView.SetActive2(true);
            //点击忽略按钮，下面网络消息弹框不需要再点击才发
            mBtnSendRejectCmd.SetActive2(true);
            return true;
        }


        /// <summary>
        /// The dropdown calls this when its option list opens or closes. The send button is hidden
        /// while the list is open and shown again when it closes.
        /// </summary>
        private void OpetionsListStateChanged(bool isOptionsListActive)
        {
            mBtnSendRejectCmd.SetActive2(!isOptionsListActive);
        }

        /// <summary>
        /// 初始化下拉菜单
        /// </summary>
        private void InitRejectDropDownOptions()
        {
            System.Random rand = new System.Random();
            List<int> choicesTable = new List<int>();
            // The reason options are the three consecutive text ids 9004, 9005 and 9006, added in
            // that order.
            for (int i = 9004; i <= 9006; i++)
            {
                choicesTable.Add(i);
            }

            List<string> options = new List<string>();
            options.Add(choicesTable[0].GetStringById());
            options.Add(choicesTable[1].GetStringById());
            options.Add(choicesTable[2].GetStringById());
            mDropDownReasionChoices.ClearOptions();
            mDropDownReasionChoices.AddOptions(options);
            // Links the dropdown's list open and close events to the send button's visibility.
            mDropDownReasionChoices.CallBackForShowOptions = OpetionsListStateChanged;
            rejectReasion = string.Empty;
        }

        /// <summary>
        /// 拒绝好友邀请
        /// </summary>
        private bool RejectInvitation(GameObject obj, PointerEventData data)
        {
            //这里发送网络消息
            bool isDefaultMsg = true;
            // isDefaultMsg starts true and GetDefaultMsg may overwrite it; is_self_msg is sent as
            // its inverse.
            string msg = mDropDownReasionChoices.GetDefaultMsg(ref isDefaultMsg);
            // An empty message does nothing: no request is sent, no tip is shown, and the panel
            // stays open.
            if (StringExt.Filled(msg))
            {
                int charMax = GameConfig.MAX_LENGTH_REJECT_REASION;
                int curCharNum = UIGlobalFunction.Instance.GetCharCount(msg);
                if (curCharNum <= charMax)
                {
                    TeamMatchAcceptInviteReq cmd = new TeamMatchAcceptInviteReq();
                    cmd.from_uid = mInvitationFromUid;
                    cmd.is_reject = true;
                    cmd.reject_msg = msg;
                    cmd.is_self_msg = !isDefaultMsg;
                    NetworkManagerSend.Instance.SendCmd(
                      E_NetZoneCmd.TEAM_MATCH_ACCEPT_INVITE_REQ,
                      E_NetZoneCmd.TEAM_MATCH_ACCEPT_INVITE_RSP, cmd);

                    // After a send, the inviter, mode and leader ids are cleared to 0. The panel
                    // stays open until OnRejectInvitationRsp hides it or loads the next
                    // invitation.
                    mInvitationFromUid = 0;
                    InvitateGameMode = 0;
                    mCurMatchTeamId = 0;
                }
                else
                {
                    // When the message is too long, a tip built from text id 60 with the limit as
                    // its argument is shown, and nothing is sent.
                    string tipsMsg = 60.GetStringById(charMax.ToString());
                    UIPanelManager.ShowTipsWithoutBtnForCanvas2(tipsMsg, true);
                }
            }
            return true;
        }

        /// <summary>
        /// If the panel is open, an empty queue hides it and a non-empty one shows the newest
        /// remaining invitation. If the panel is closed, the newest recorded invitation is declined
        /// through OnAgreeInvitationRsp.
        /// </summary>
        public void OnRejectInvitationRsp()
        {
            if (IsOpen())
            {
                if (PanelInviteNotifyModel.Instance.InvitateGameModeList.Count <= 0)
                {
                    UIPanelManager.HidePanelByTypeFromStack(this, true);
                }
                else
                {
                    UpdateInvitationView();
                }
            }
            else
            {
                OnAgreeInvitationRsp();
            }
        }

        /// <summary>
        /// Sends is_reject = true for the last invitation in the list, with the reason chosen
        /// earlier or, if there is none, the dropdown's default message. Nothing is sent when the
        /// list is empty or its last entry is null.
        /// </summary>
        public void OnAgreeInvitationRsp()
        {
            int aCount = PanelInviteNotifyModel.Instance.InvitateGameModeList.Count;
            if (aCount > 0)
            {
                PanelInviteNotifyModel.InvitationRecorder recorder = PanelInviteNotifyModel.Instance.InvitateGameModeList[(int)(aCount - 1)];

                /*此时就已经拿到了组队时的数据，忽略后台发的，相并发送玩家自己选择的*/
                if (recorder != null)
                {
                    TeamMatchAcceptInviteReq cmd = new TeamMatchAcceptInviteReq();
                    cmd.from_uid = recorder.from_uid;
                    cmd.is_reject = true;

                    // The fallback reason is stored in rejectReasion, so later calls before OnHide
                    // reuse it.
                    if (string.IsNullOrEmpty(rejectReasion))
                    {
                        bool isDefaultMsg = false;
                        rejectReasion = mDropDownReasionChoices.GetDefaultMsg(ref isDefaultMsg);
                    }
                    cmd.reject_msg = rejectReasion;
                    cmd.match_group_leader_uid = recorder.match_group_leader_uid;
                    // This path sends through NetworkManager without naming a response command,
                    // unlike the other requests in this panel.
                    NetworkManager.Instance.SendCmd(E_NetZoneCmd.TEAM_MATCH_ACCEPT_INVITE_REQ, cmd);
                }
            }
        }

        /// <summary>
        /// Removes click and press handlers from all four buttons and drops the dropdown reference.
        /// After this, RemoveEvents skips the dropdown because of its null check.
        /// </summary>
        public override void OnDestroy()
        {
            //按钮绑定事件
            UGUIClickHandler.Get(mBtnCancel).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnOk).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnSendRejectCmd).RemoveAllHandler();
            UGUIUpDownHandler.Get(mBtnSendRejectCmd).RemoveAllHandler();
            UGUIUpDownHandler.Get(mBtnCancel).RemoveAllHandler();
            UGUIUpDownHandler.Get(mBtnOk).RemoveAllHandler();

            if (mDropDownReasionChoices != null)
            {
                mDropDownReasionChoices.RemoveAllHandler();
                mDropDownReasionChoices = null;
            }
        }

        public override void OnShow()
        {
            UpdateInvitationView();
        }


        /// <summary>
        /// Clears per-invitation state so a hidden panel holds no inviter or reason.
        /// InvitateGameMode keeps its last value.
        /// </summary>
        public override void OnHide()
        {
            mInvitationFromUid = 0;
            mCurMatchTeamId = 0;
            roleInfo = null;
            rejectReasion = string.Empty;
        }

        /// <summary>
        /// A null-checked form of the OnDestroy cleanup, used by Dispose, where some fields may
        /// already be null.
        /// </summary>
        private void RemoveEvents()
        {
            if (mBtnCancel != null)
            {
                UGUIClickHandler.Get(mBtnCancel).RemoveAllHandler();
                UGUIUpDownHandler.Get(mBtnCancel).RemoveAllHandler();
            }

            if (mBtnOk != null)
            {
                UGUIClickHandler.Get(mBtnOk).RemoveAllHandler();
                UGUIUpDownHandler.Get(mBtnOk).RemoveAllHandler();
            }

            if (mBtnClose != null)
            {
                UGUIClickHandler.Get(mBtnClose).RemoveAllHandler();
            }

            if (mBtnSendRejectCmd != null)
            {
                UGUIClickHandler.Get(mBtnSendRejectCmd).RemoveAllHandler();
                UGUIUpDownHandler.Get(mBtnSendRejectCmd).RemoveAllHandler();
            }

            if (mDropDownReasionChoices != null)
            {
                mDropDownReasionChoices.RemoveAllHandler();
            }
        }
        #region 清理
        private bool mIsDisposed = false;
        public override void Dispose()
        {
            // Dispose runs once; any later call returns at once.
            if (mIsDisposed) return;
            mIsDisposed = true;

            base.Dispose();

            // Handlers are removed before the component fields are released, because RemoveEvents
            // reads those fields.
            RemoveEvents();

            mTopText = mTopText.TryDispose();
            mPlayerIcon = mPlayerIcon.TryDispose();
            mPlayerName = mPlayerName.TryDispose();
            mRankName = mRankName.TryDispose();
            mRankIcon = mRankIcon.TryDispose();
            //所有组队邀请相关的物品
            mInvitationView = mInvitationView.TryDispose();
            mBtnOk = mBtnOk.TryDispose();
            mBtnCancel = mBtnCancel.TryDispose();
            mInviteNote = mInviteNote.TryDispose();

            //玩家忽略
            mRejectView = mRejectView.TryDispose();
            mBtnSendRejectCmd = mBtnSendRejectCmd.TryDispose();
            mDropDownReasionChoices = mDropDownReasionChoices.TryDispose();
            mResionNote = mResionNote.TryDispose();

            mBtnClose = mBtnClose.TryDispose();
        }
        #endregion
    }
}
