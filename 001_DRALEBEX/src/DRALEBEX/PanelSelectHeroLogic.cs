/*
 * Controls the hero-selection phase of a match, including an optional king-selection step before
 * it. InitEvent subscribes to panel notifier events and to match and zone network commands through
 * mES, and RemoveEvent, called from Dispose, takes the same subscriptions back. Handlers update
 * the shared FightListInfo in DataManager where needed, then forward the change to the
 * PanelSelectHeroView held in mView, which is null until Active has shown it. The phase runs from
 * "PANLE_OPEN_SELECT_HERO" through king, hero and card picks and the lineup stage. It ends when
 * GAME_NOTIFY_LOAD_BEGIN starts the battle scene load, unless a reconnect is under way.
 */
using UnityEngine;
using System.Collections.Generic;
using dataconfig;
using proto;
using ProtoBuf;
using System;

namespace DRALEBEX
{
    public class PanelSelectHeroLogic : BasePanelLogic
    {
        /// <summary>
        /// Sent to the view as the only show parameter. OnOpen resets it to false before reading
        /// the event parameter, so it does not carry over from a previous open.
        /// </summary>
        private bool selectFristHero = false;
        private GameObject CdEffect = null;

        private bool mDisposed = false;
        /// <summary>
        /// Groups the subscriptions made in InitEvent so RemoveEvent can take back the same handler
        /// pairs.
        /// </summary>
        private PanelEventSystem mES = new PanelEventSystem();

        public override void Active()
        {
            // 打开SelectHero时需要对当前所有面板进行隐藏
            UIPanelManager.HideAllPanelInCanvas(false);

            // Passed to ShowPanel so the view receives the flag while it opens.
            object[] param = new object[] { selectFristHero };

            // 改变场景背景
            PanelEvents.notifier.DispatchCmdInt("CHANGE_MAIN_SCENE_BG", 0);

            // 打开界面
            mView = UIPanelManager.ShowPanel("PanelSelectHeroView", param);
            SimpleSingleton<DataManager>.Instance.GlobalData.IsPlayMainViewBgMusic = false;
            MAudioManager.Instance.Play(300012, GameLogic.Instance.transform, null);
            MAudioManager.Instance.Play(300052, GameLogic.Instance.transform, null);

            // The view is linked back to this logic before InitKingStatus, which needs mView as a
            // PanelSelectHeroView to set timers and king state.
            mView.mLogic = this;

            // 设置当前游戏所处的阶段——选人阶段
            GlobalFunction.Instance.SetGameCurState(EUserAction.E_USER_ACTION_PREPARE);

            InitKingStatus();
        }

        public override void InitEvent()
        {
            var n = mES.GetNotifier(PanelEvents.notifier);

            n.Add("PANLE_OPEN_SELECT_HERO", OnOpen);
            n.Add("PANEL_SELECT_HERO_SHOW_CHAT_MSG", OnRecvChatMsg);

            var b = mES.GetBridge(SimpleSingleton<BridgeMatch>.Instance);
            b.Add((uint)E_NetMatchCmd.GAME_SELECT_HERO_V2, OnRecNewHeroID);
            b.Add((uint)E_NetMatchCmd.GAME_SELECT_CARD_V2, OnCard);
            b.Add((uint)E_NetMatchCmd.GAME_SELECT_HERO_CONFIRM_V2, OnSelectHeroOver);
            b.Add((uint)E_NetMatchCmd.GAME_SELECT_HERO_UNCONFIRM_V2, OnSelectHeroCancel);
            b.Add((uint)E_NetMatchCmd.GAME_NOTIFY_LOAD_BEGIN, OnBeginLoadNextScene);
            b.Add((uint)E_NetMatchCmd.GAME_NOTIFY_HERO_SELECTED_V2, StartSecondStage);
            b.Add((uint)E_NetMatchCmd.GAME_NOTIFY_CARD_SELECTED_V2, OnNotifyCardSelected);
            b.Add((uint)E_NetMatchCmd.GAME_SELECT_KING, OnSelectKingRes);
            b.Add((uint)E_NetMatchCmd.GAME_FINAL_KING, OnKingResultRes);

            PanelEventSystem.BZRecord portal_bridge = mES.GetBridge(SimpleSingleton<BridgeZone>.Instance);
            portal_bridge.Add(E_NetZoneCmd.INVENTORY_USE_RSP, OnUseTarilRsp);
            portal_bridge.Add(E_NetZoneCmd.MALL_BUY_RSP, OnBuyItemRsp);
            // This subscription goes to PanelEvents.notifier directly rather than through mES, and
            // RemoveEvent takes it back the same way.
            PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
        }

        public void RemoveEvent()
        {
            var n = mES.GetNotifier(PanelEvents.notifier);

            n.Remove("PANLE_OPEN_SELECT_HERO", OnOpen);
            n.Remove("PANEL_SELECT_HERO_SHOW_CHAT_MSG", OnRecvChatMsg);

            var b = mES.GetBridge(SimpleSingleton<BridgeMatch>.Instance);
            b.Remove((uint)E_NetMatchCmd.GAME_SELECT_HERO_V2, OnRecNewHeroID);
            b.Remove((uint)E_NetMatchCmd.GAME_SELECT_CARD_V2, OnCard);
            b.Remove((uint)E_NetMatchCmd.GAME_SELECT_HERO_UNCONFIRM_V2, OnSelectHeroCancel);
            b.Remove((uint)E_NetMatchCmd.GAME_SELECT_HERO_CONFIRM_V2, OnSelectHeroOver);
            b.Remove((uint)E_NetMatchCmd.GAME_NOTIFY_LOAD_BEGIN, OnBeginLoadNextScene);
            b.Remove((uint)E_NetMatchCmd.GAME_NOTIFY_CARD_SELECTED_V2, OnNotifyCardSelected);
            b.Remove((uint)E_NetMatchCmd.GAME_NOTIFY_HERO_SELECTED_V2, StartSecondStage);
            b.Remove((uint)E_NetMatchCmd.GAME_SELECT_KING, OnSelectKingRes);
            b.Remove((uint)E_NetMatchCmd.GAME_FINAL_KING, OnKingResultRes);

            PanelEventSystem.BZRecord portal_bridge = mES.GetBridge(SimpleSingleton<BridgeZone>.Instance);
            portal_bridge.Remove(E_NetZoneCmd.INVENTORY_USE_RSP, OnUseTarilRsp);
            portal_bridge.Remove(E_NetZoneCmd.MALL_BUY_RSP, OnBuyItemRsp);
            PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
        }

        /// <summary>
        /// Sets the game status and the first countdown from the stored match data. In king mode, a
        /// game still in prepare or king selection goes to king selection with
        /// GAME_SELECT_KING_TIME - deltaTime. Any other status means the king step is past, so hero
        /// selection starts and the king result is shown. Outside king mode, hero selection starts
        /// directly with the king UI turned off. Nothing happens unless mView is a
        /// PanelSelectHeroView.
        /// </summary>
        private void InitKingStatus()
        {
            int type = SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType;
            bool isKingMode = type == (int)eSceneMode.King;

            PanelSelectHeroView view = mView as PanelSelectHeroView;
            if (view != null)
            {
                FightListInfo mFightListInfo = SimpleSingleton<DataManager>.Instance.mFightListInfo;
                int deltaTime = 0;
                // deltaTime is one more than TimeUtil.GetCdTimeByServerTime returns for
                // mLastTimeStamp, floored at 0, and stays 0 when no timestamp is set. For example,
                // a result of 9 gives deltaTime 10, so the hero countdown is GAME_SELECT_HERO_CD -
                // 10 + 1.
                if (mFightListInfo.mLastTimeStamp > 0)
                {
                    DateTime timeT = TimeUtil.GetTime(mFightListInfo.mLastTimeStamp);
                    deltaTime = TimeUtil.GetCdTimeByServerTime(timeT) + 1;
                    if (deltaTime < 0)
                    {
                        deltaTime = 0;
                    }
                }

                if (isKingMode)
                {
                    view.InitKingSelect(true);
                    if (mFightListInfo.mGameStatus == EGameStatus.E_GAME_STATUS_PREPARE || mFightListInfo.mGameStatus == EGameStatus.E_GAME_STATUS_SELECT_KING)
                    {
                        mFightListInfo.mGameStatus = EGameStatus.E_GAME_STATUS_SELECT_KING;
                        view.SetCdTime(GameConfig.GAME_SELECT_KING_TIME - deltaTime);
                        view.UpdateKingStatus();
                    }
                    else
                    {
                        mFightListInfo.mGameStatus = EGameStatus.E_GAME_STATUS_SELECT_HERO;
                        view.SetCdTime(GameConfig.GAME_SELECT_HERO_CD - deltaTime + 1);
                        view.ShowKingResult(false);
                    }
                }
                else
                {
                    mFightListInfo.mGameStatus = EGameStatus.E_GAME_STATUS_SELECT_HERO;
                    view.SetCdTime(GameConfig.GAME_SELECT_HERO_CD - deltaTime + 1);
                    view.InitKingSelect(false);
                }
            }
        }

        /// <summary>
        /// Records one player's king choice: select_king_flag becomes 1 when result.is_select is
        /// true and 2 otherwise. A sid with no hero record still refreshes the view's king status.
        /// </summary>
        private void OnSelectKingRes(IExtensible rsp)
        {
            var info = rsp as GameSelectKing;

            FightListInfo mFightListInfo = SimpleSingleton<DataManager>.Instance.mFightListInfo;
            FightListInfo.HeroInfoRecord infoRecord = mFightListInfo.FindHeroInfo((uint)info.result.sid);
            if (infoRecord != null)
            {
                if (info.result.is_select)
                {
                    infoRecord.mBattleGameoRole.select_king_flag = 1;
                }
                else
                {
                    infoRecord.mBattleGameoRole.select_king_flag = 2;
                }
            }

            PanelSelectHeroView view = mView as PanelSelectHeroView;
            if (view != null)
            {
                view.UpdateKingStatus();
            }
        }

        /// <summary>
        /// Both sids named in the result get role type E_ROLE_TYPE_KING, skipping any sid with no
        /// role info, and the game moves on to hero selection. The view restarts the hero countdown
        /// at the full GAME_SELECT_HERO_CD + 1, with no elapsed-time deduction as in
        /// InitKingStatus.
        /// </summary>
        private void OnKingResultRes(IExtensible rsp)
        {
            var info = rsp as GameFinalKing;

            FightListInfo mFightListInfo = SimpleSingleton<DataManager>.Instance.mFightListInfo;
            int intResult = (int)EGameRoleType.E_ROLE_TYPE_KING;
            var selectSid1 = mFightListInfo.GetRoleInfoBySid((uint)info.king_sid1);
            if (selectSid1 != null)
            {
                selectSid1.match_role.role_type = intResult;
            }
            var selectSid2 = mFightListInfo.GetRoleInfoBySid((uint)info.king_sid2);
            if (selectSid2 != null)
            {
                selectSid2.match_role.role_type = intResult;
            }
            mFightListInfo.mGameStatus = EGameStatus.E_GAME_STATUS_SELECT_HERO;

            PanelSelectHeroView view = mView as PanelSelectHeroView;
            if (view != null)
            {
                view.ShowKingResult(true);
                view.SetCdTime(GameConfig.GAME_SELECT_HERO_CD + 1);
            }
        }

        /// <summary>
        /// Only a successful purchase of a skin-type mall item goes further. The open view is told
        /// the skin id, and the skin is then requested for use: from the match server when
        /// VMConfig.NetworkMode is set, from the zone server otherwise. Other items and failed
        /// purchases change nothing here.
        /// </summary>
        private void OnBuyItemRsp(IExtensible rsp)
        {
            var mallBuyRsp = rsp as MallBuyRsp;
            if (mallBuyRsp.ret.ret == 0)
            {
                dataconfig.x_mall_conf itemConfig = UIGlobalFunction.Instance.GetMallItemById((int)mallBuyRsp.mall_conf_id);
                if (itemConfig.itemtype == TDShow.STORE_HERO_NATURAL.STORE_TYPE_SKIN)
                {
                    if (mView != null && mView.IsOpen())
                    {
                        (mView as PanelSelectHeroView).SetBuySkinId(itemConfig.itemid);
                    }

                    if (VMConfig.NetworkMode)
                    {
                        GameSelectSkin skinChangeMsg = new GameSelectSkin();
                        skinChangeMsg.skin_id = (uint)itemConfig.itemid;
                        SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd(E_NetMatchCmd.GAME_SELECT_SKIN, skinChangeMsg);
                    }
                    else
                    {
                        HeroUseSkinReq msg = new HeroUseSkinReq();
                        msg.skin_id = (uint)itemConfig.itemid;
                        NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.MAIN_HERO_USE_SKIN_REQ, E_NetZoneCmd.MAIN_HERO_USE_SKIN_RSP, msg);
                    }
                }
            }
        }

        /// <summary>
        /// A successful use lets the selection controller apply the experience card; any non-zero
        /// result shows a tip with string 30211 instead.
        /// </summary>
        private void OnUseTarilRsp(IExtensible rspt)
        {
            var RspData = rspt as InventoryUseRsp;
            if (RspData.ret.ret == 0)
            {
                PanelSelectHeroView view = mView as PanelSelectHeroView;
                if (view != null)
                {
                    view.mSelectHeroController.UseExperienceCard();
                }
            }
            else
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetStringById(30211), true, false, 0u);
            }
        }

        /// <summary>
        /// Reruns the view's item-use refresh and its rune view after player info changes, only
        /// while the view is open.
        /// </summary>
        private void OnUpdatePlayerInfo(ref EventArguments e)
        {
            if (mView != null && mView.IsOpen())
            {
                PanelSelectHeroView view = mView as PanelSelectHeroView;
                view.OnUseTarilRsp();
                view.UpdateRuneView();
            }
        }

        /// <summary>
        /// The confirming player's sid is read from the header of the match message being decoded,
        /// not from the message body. The view marks that player as done, and if it is the local
        /// player the skin panel opens next. Without a match network instance the handler does
        /// nothing.
        /// </summary>
        private void OnSelectHeroOver(IExtensible rspt)
        {
            GameSelectHeroConfirm rspData = rspt as GameSelectHeroConfirm;
            if (!SimpleSingleton<NetworkManagerMatch>.HasInstance())
            {
                return;
            }
            short sid = SimpleSingleton<NetworkManagerMatch>.Instance.GetDecoder().GetHead().sid;

            if (mView != null)
            {
                (mView as PanelSelectHeroView).NoteSelectHeroOver(sid);
                if (sid == SimpleSingleton<DataManager>.Instance.mFightListInfo.GetMySelfSid())
                {
                    (mView as PanelSelectHeroView).OpenSkinPanel();
                }
            }
        }

        /// <summary>
        /// Only a GameSelectHeroUnConfirmV2 message with an open view is handled. The sid again
        /// comes from the decoder's current header, and the view reverts that player's
        /// confirmation.
        /// </summary>
        private void OnSelectHeroCancel(IExtensible rspt)
        {
            GameSelectHeroUnConfirmV2 cancelInfo = rspt as GameSelectHeroUnConfirmV2;
            if (cancelInfo != null)
            {
                PanelSelectHeroView view = mView as PanelSelectHeroView;
                if (view != null && view.IsOpen())
                {
                    short sid = SimpleSingleton<NetworkManagerMatch>.Instance.GetDecoder().GetHead().sid;
                    if (mView != null)
                    {
                        view.OnPlayerCancelConfirmSelectHero(sid);
                    }
                }
            }
        }

        /// <summary>
        /// Replays the stored team state into the view. For each teammate it shows the chosen hero
        /// and model, marks confirmed players, opens the skin panel for the local player, and
        /// stores the teammate's card in FightListInfo.
        /// </summary>
        public void SetLastSelectHero()
        {
            PanelSelectHeroView view = mView as PanelSelectHeroView;
            if (view != null)
            {
                FightListInfo mFightListInfo = SimpleSingleton<DataManager>.Instance.mFightListInfo;
                bool checkAllConfirm = false;
                for (int i = 0; i < mFightListInfo.mOtherTeamInfo.Count; i++)
                {
                    if (mFightListInfo.mOtherTeamInfo[i].mBattleGameoRole.is_hero_confirmed)
                    {
                        checkAllConfirm = true;
                    }
                    else
                    {
                        checkAllConfirm = false;
                    }
                }

                for (int i = 0; i < mFightListInfo.mMyTeamInfo.Count; i++)
                {
                    PbFullGameRole gameRole = mFightListInfo.mMyTeamInfo[i].mGameRole;
                    PbBattleGameRole battleRole = mFightListInfo.mMyTeamInfo[i].mBattleGameoRole;
                    view.UpdateSelectedHero(gameRole.match_role.sid, battleRole.hero_id);
                    view.UpdateHeroModle(gameRole.match_role.sid, battleRole.hero_id);
                    if (battleRole.is_hero_confirmed)
                    {
                        view.NoteSelectHeroOver((short)gameRole.match_role.sid);
                        if (gameRole.match_role.sid == SimpleSingleton<DataManager>.Instance.mFightListInfo.GetMySelfSid())
                        {
                            view.OpenSkinPanel();
                        }
                        if (checkAllConfirm)
                        {
                            if (mFightListInfo.mMyTeamInfo[i].mBattleGameoRole.is_hero_confirmed)
                            {
                                checkAllConfirm = true;
                            }
                            else
                            {
                                checkAllConfirm = false;
                            }
                        }
                    }
                    // Stored for every teammate, confirmed or not.
                    SimpleSingleton<DataManager>.Instance.mFightListInfo.SetCardData(gameRole.match_role.sid, battleRole.card_id);
                }
            }
        }

        public void SetKingSelect()
        {
            PanelSelectHeroView view = mView as PanelSelectHeroView;
            if (view != null)
            {
                view.UpdateKingStatus();
            }
        }

        /// <summary>
        /// Forwards a countdown to the view; ignored while no PanelSelectHeroView is shown.
        /// </summary>
        public void SetCdTime(int t)
        {
            PanelSelectHeroView view = mView as PanelSelectHeroView;
            if (view != null)
            {
                view.SetCdTime(t);
            }
        }
        //收到服务器选英雄的回复处理
        private void OnRecNewHeroID(IExtensible rspt)
        {
            // The sid comes from the decoder's current header, and its card is stored in
            // FightListInfo. When the sid is the local player's, the card is also copied onto that
            // hero's player data. Any exception is caught and dropped, so a failure stops this
            // handler silently.
            try
            {
                if (!SimpleSingleton<NetworkManagerMatch>.HasInstance())
                {
                    return;
                }
                GameSelectHero rspData = rspt as proto.GameSelectHero;
                short sid = SimpleSingleton<NetworkManagerMatch>.Instance.GetDecoder().GetHead().sid;
                SimpleSingleton<DataManager>.Instance.mFightListInfo.SetCardData((uint)sid, rspData.card_id);
                PanelSelectHeroView view = mView as PanelSelectHeroView;
                if (sid == SimpleSingleton<DataManager>.Instance.mFightListInfo.GetMySelfSid())
                {
                    var heroData = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroData(rspData.hero_id);
                    if (heroData != null)
                    {
                        heroData.card_id = rspData.card_id;
                    }
                }
                if (view != null)
                {
                    view.OnPlayerSelectNewHero(rspData);
                }
            }
            catch (System.Exception)
            {

            }
        }
        //收到服务器选卡的回复处理
        private void OnCard(IExtensible rspt)
        {
            // A teammate's card pick updates the selection controller and shows a card tip. The
            // local player's pick also updates the attribute panel and is saved to PlayerPrefs
            // under "GettedOnCardId". Picks by sids outside the local team are ignored.
            var rspData = rspt as proto.GameSelectCardV2;
            if (rspData != null)
            {
                uint sid = (uint)SimpleSingleton<NetworkManagerMatch>.Instance.GetDecoder().GetHead().sid;
                var cardId = rspData.card_id;
                var view = mView as PanelSelectHeroView;
                //下面的操作需要存储的数据是卡牌数据。 加载英雄的数据数据等都不用变化。

                if (!SimpleSingleton<NetworkManagerMatch>.HasInstance())
                {
                    return;
                }
                if (SimpleSingleton<DataManager>.Instance.mFightListInfo.IsMyTeamBySid((int)sid))
                {
                    view.mSelectHeroController.UpdateCardInfo(sid, cardId);
                    if (SimpleSingleton<DataManager>.Instance.mFightListInfo.GetMySelfSid() == sid)
                    {
                        view.mAttributesOperator.UpdateCardShow((int)cardId);
                        PlayerPrefs.SetInt("GettedOnCardId", (int)cardId);
                    }
                    view.mAttributesOperator.ShowCardTip((int)cardId);
                }
            }
        }
        private void OnRecvChatMsg(ref EventArguments e)
        {
            // The param is expected to be a ChatModel.InFightPlayerTalkInfo; any other type
            // reaches the view as null.
            ChatModel.InFightPlayerTalkInfo data = e.param as ChatModel.InFightPlayerTalkInfo;
            PanelSelectHeroView view = mView as PanelSelectHeroView;
            if (view != null)
            {
                view.ShowChatMsg(data);
            }
        }

        public void OnBeginLoadNextScene(IExtensible rspt)
        {
            if (GameMarker.Instance != null)
            {
                GameMarker.Instance.AddLogInfo("OnBeginLoadNextScene");
            }
            GameNotifyLoadBegin rspData = rspt as GameNotifyLoadBegin;
            // The role list is stored before the reconnect check, so FightListInfo is updated even
            // in reconnect mode, where this handler stops before loading the battle scene.
            SimpleSingleton<DataManager>.Instance.mFightListInfo.RecvLoadNotification(rspData.role_list);
            if (GameLogic.Instance.mReconnector.ReconnectMode)
            {
                return;
            }
            LoadBattleScene();
        }

        private void OnSelectRuneRsp(IExtensible select)
        {
            var selectRatio = select as GameSelectRuneV3Page;
            if (mView != null && mView.IsOpen())
            {
                (mView as PanelSelectHeroView).UpdateRuneView();
            }
        }

        /// <summary>
        /// Runs only while the view is open. The view moves to its second stage and shows the
        /// lineup from the notification's role list, then ranking data is requested.
        /// </summary>
        private void StartSecondStage(IExtensible rspt)
        {
            if (mView != null && mView.IsOpen())
            {
                PanelSelectHeroView view = mView as PanelSelectHeroView;
                view.StartSecondStage();

                //显示出阵界面
                var rspData = rspt as GameNotifyHeroSelected;
                view.mAttributesOperator.GetLineup(rspData.role_list);
                GetRankingData();
            }
        }

        /// <summary>
        /// Requests ranks 1 through the configured top-X count together with the player's own rank;
        /// the reply comes back as GET_RANK_INFO_RSP.
        /// </summary>
        private void GetRankingData()
        {
            GetRankInfoReq req = new GetRankInfoReq();
            req.begin_rank = 1;
            req.end_rank = E_ConstantValue.GetIntValue(E_ConstantType.E_ConstantShowRankTopX);
            req.need_self_rank = true;
            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.GET_RANK_INFO_REQ, E_NetZoneCmd.GET_RANK_INFO_RSP, req);
        }

        private void OnNotifyCardSelected(IExtensible rspt) //通知可以发送选择英雄消息
        {
            GameNotifyCardSelectedV2 rspData = rspt as GameNotifyCardSelectedV2;
            if (rspData != null)
            {
                // sid comes from each role_list entry, so the team check is made per entry.
                for (int i = 0, iMax = rspData.role_list.Count; i < iMax; ++i)
                {
                    PanelSelectHeroView view = mView as PanelSelectHeroView;
                    // Without a match network instance the whole loop stops, leaving later entries
                    // unprocessed.
                    if (!SimpleSingleton<NetworkManagerMatch>.HasInstance())
                    {
                        return;
                    }
                    uint sid = (uint)rspData.role_list[i].sid;
                    // Entries for the other team are skipped; each own-team entry updates that
                    // player's card in the selection controller.
                    if (SimpleSingleton<DataManager>.Instance.mFightListInfo.IsMyTeamBySid((int)sid))
                    {
                        view.mSelectHeroController.UpdateCardInfo(rspData.role_list[i].sid, rspData.role_list[i].card_id);
                    }
                }
            }
        }

        public void LoadBattleScene()
        {
            // Loads the map named in GlobalData.MapName through GlobalFunction.
            GlobalFunction.Instance.LoadBattleScene(SimpleSingleton<DataManager>.Instance.GlobalData.MapName);
        }



        private void OnOpen(ref EventArguments e)
        {
            // Reset first so an open without a parameter starts as false. A non-null param must be
            // a bool, or the cast throws InvalidCastException.
            selectFristHero = false;
            if (e.param != null)
            {
                selectFristHero = (bool)e.param;
            }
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
        /// Runs once. base.Dispose runs first, then the subscriptions are removed, and finally mES
        /// and CdEffect are released through DisposeExt.TryDispose, whose results replace the
        /// fields.
        /// </summary>
        public override void Dispose()
        {
            if (this.mDisposed)
            {
                return;
            }
            this.mDisposed = true;
            base.Dispose();
            this.RemoveEvent();


            this.mES = DisposeExt.TryDispose(this.mES);
            this.CdEffect = DisposeExt.TryDispose(this.CdEffect);
        }
    }

}
