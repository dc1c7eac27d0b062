/*
 * Shows the end-of-match result screen: a victory, defeat or draw banner, the map name and fight
 * time, one row per player for each team, and back, play-again and share buttons. Init pulls both
 * teams' rows from the battle-result rank logic and builds two title views. OnShow then activates
 * one title view by scene mode, wires the button panel that matches the result, builds the team
 * rows and sets the banner. All rows go into one list, so the title views' friend and report
 * callbacks can switch every row's buttons at once. Back and play-again both clear DataManager
 * data and return to the main scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DG.Tweening;

using PBMsg;

using TBL;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using X_GameMode = TBL.X_GameMode;
namespace DRALEBEX
{
    //对局结束结算界面！
    public class PanelTeamResultView : BasePanel
    {

        /// <summary>
        /// Rows for the local player's team; CreateFriendlyTeamInfo indexes this list by the row
        /// index that MultplyItem passes in.
        /// </summary>
        List<BattleResutRankData> myTeamInfos;
        List<BattleResutRankData> otherTeamInfos;
        PanelBattleResultRankLogic logic;

        /// <summary>
        /// Built lazily on the first OnShow; a non-null value means the rows already exist, so a
        /// later OnShow does not create them again.
        /// </summary>
        MultplyItem mMyTeamItem;
        MultplyItem mOtherTeamItem;

        Text mMapName;
        Text mRankTimeText;
        Text mRankTime;
        /// <summary>
        /// Scene mode read from GlobalData in OnShow and Update; it chooses the title view and is
        /// handed to every TeamResultItem.
        /// </summary>
        int mCurMode;


        /// <summary>
        /// 胜利失败结果展示
        /// </summary>
        GameObject mWinOrLosePanel;
        /// <summary>
        /// Button panel shown only for a draw; mWinOrLosePanel holds the buttons for both victory
        /// and defeat.
        /// </summary>
        GameObject mDrawPanel;
        GameObject mFriendBtn;
        GameObject mReportBtn;
        Image mRankResultImg;
        Text mVictoryStr;
        Text mDefeatStr;
        Text mDrawStr;

        /// <summary>
        /// These button fields point into whichever panel SetBtns activates, so they stay null
        /// until OnShow has run.
        /// </summary>
        GameObject mBtnBack;
        Text mBtnBackText;
        GameObject mBtnPlayAgain;
        Text mBtnPlayAgainText;
        GameObject mBtnShare;
        Text mBtnShareText;

        BattleResultTitleView commonTitleView;
        ThreeRoadDestroyTowerBattleResultTitleView threeRoadDestroyTowerTitleView;

        /// <summary>
        /// Rows from both teams in creation order, friendly first, used by SwitchToAddFriendButtons
        /// and SwitchToReportButtons.
        /// </summary>
        private List<TeamResultItem> allTeamResultItemList;
        private XDictionary<GameObject, BtnStateController> mDicBtnState = new XDictionary<GameObject, BtnStateController>();


        public PanelTeamResultView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_TEAMRESULT_PATH);
            allTeamResultItemList = new List<TeamResultItem>();
        }
        public override void Init()
        {
            //信息
            logic = GameLogic.Instance.mUILogic.mBattleResultRank;
            // The rows are captured once here; OnShow later sizes each team's MultplyItem from
            // these counts.
            myTeamInfos = new List<BattleResutRankData>();
            otherTeamInfos = new List<BattleResutRankData>();
            myTeamInfos = logic.GetMyTeamBattleInfo();
            otherTeamInfos = logic.GetOtherTeamBattleInfo();
            mWinOrLosePanel = FindChildObj("BtnWinOrLosePanel");
            mDrawPanel = FindChildObj("BtnDarwPanel");
            mMapName = GetChildUIScript<Text>("RankInfo/MapName");
            mRankTime = GetChildUIScript<Text>("RankInfo/Time");
            mRankTimeText = GetChildUIScript<Text>("RankInfo/GameTime");
            // Both title views get the same friend and report callbacks; OnShow shows only one of
            // them.
            commonTitleView = new BattleResultTitleView(FindChildObj("BattleInfoView/CommonTopTitleView").transform, OnOpenFirendBtnClick, OnOpenReportBtnClick, false);
            commonTitleView.Init();
            threeRoadDestroyTowerTitleView = new ThreeRoadDestroyTowerBattleResultTitleView(FindChildObj("BattleInfoView/ThreeRoadDestroyTowerTopTitleView").transform, OnOpenFirendBtnClick, OnOpenReportBtnClick, false);
            threeRoadDestroyTowerTitleView.Init();
            mRankResultImg = GetChildUIScript<Image>("WinOrLoseImg");

            mVictoryStr = GetChildUIScript<Text>("WinOrLoseImg/Victory");
            mDefeatStr = GetChildUIScript<Text>("WinOrLoseImg/Defeat");
            mDrawStr = GetChildUIScript<Text>("WinOrLoseImg/Draw");
            InitText();
        }

        private void InitText()
        {
            mVictoryStr.SetTextById(294);
            mDefeatStr.SetTextById(295);
            mDrawStr.SetTextById(296);

            mRankTimeText.SetText(ExtensionMethods.GetStringById(30005));
        }

        /// <summary>
        /// The battle-over-load event re-enables the buttons through OnBattleOverLoadEnd.
        /// </summary>
        public override void InitEvent()
        {
            //pvp添加
            PanelEvents.notifier.Regist("ON_BATTLEOVERLOAD_END", OnBattleOverLoadEnd);
        }
        public override void OnBack()
        {
        }

        public override void OnDestroy()
        {
            // The friend and report fields are checked for null; the play-again, back and share
            // buttons are assumed to have been set by SetBtns.
            if (mFriendBtn != null)
                UGUIClickHandler.Get(mFriendBtn).RemoveAllHandler(true);
            if (mReportBtn != null)
                UGUIClickHandler.Get(mReportBtn).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnPlayAgain).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnBack).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnShare).RemoveAllHandler(true);
            var btn = mDicBtnState.GetList();
            for (int i = 0; i < btn.Count; i++)
            {
                KeyValuePair<GameObject, BtnStateController> pair = btn[i];
                if (null != pair.Value)
                {
                    pair.Value.Dispose();
                }
            }
            myTeamInfos = null;
            otherTeamInfos = null;
            logic = null;
            mDicBtnState.Clear();
            mDicBtnState = null;
            mMyTeamItem = null;
            mOtherTeamItem = null;
            mMapName = null;
            mRankTimeText = null;
            mRankTime = null;
            mWinOrLosePanel = null;
            mDrawPanel = null;
            mFriendBtn = null;
            mReportBtn = null;
            mRankResultImg = null;
            mBtnBack = null;
            mBtnBackText = null;
            mBtnPlayAgain = null;
            mBtnPlayAgainText = null;
            mBtnShare = null;
            mBtnShareText = null;
        }

        public override void OnHide()
        {
        }

        /// <summary>
        /// The order matters: SetBtns must run before SetBtnByLevel, which hides the play-again
        /// button it assigns, and the rows must exist before OnOpenFirendBtnClick so the switch
        /// reaches them.
        /// </summary>
        public override void OnShow()
        {
            // The ThreeRoadTowerDefence mode uses its own title view; every other mode uses the
            // common one.
            mCurMode = SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType;
            if (mCurMode == (int)LGameMode.ThreeRoadTowerDefence)
            {
                threeRoadDestroyTowerTitleView.SetActive(true);
                commonTitleView.SetActive(false);
            }
            else
            {
                commonTitleView.SetActive(true);
                threeRoadDestroyTowerTitleView.SetActive(false);
            }
            SetBtns();
            Update();
            UpdateFriendlyTeamResultItems();  //加载自己的队伍信息
            UpdateEnemyTeamResultItems(); //加载对家的队伍信息
            // Starts with the add-friend buttons shown on every row.
            OnOpenFirendBtnClick(mFriendBtn, null);
            SetWinOrLose();
            SetBtnByLevel();
        }

        /// <summary>
        /// Refreshes the fight time and the map name; the map name comes from the current scene
        /// mode.
        /// </summary>
        public override void Update()
        {
            //地图名字
            mRankTime.SetText(getFightTime());
            mCurMode = SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType;
            mMapName.SetText(UIGlobalFunction.Instance.GetBattleModeName((uint)mCurMode));
        }

        /// <summary>
        /// Both handlers ignore their arguments and switch every row from both teams.
        /// </summary>
        private void OnOpenFirendBtnClick(GameObject obj, PointerEventData data)
        {
            SwitchToAddFriendButtons();
        }
        private void OnOpenReportBtnClick(GameObject obj, PointerEventData data)
        {
            SwitchToReportButtons();
        }
        void SwitchToAddFriendButtons()
        {
            for (int i = 0; i < allTeamResultItemList.Count; i++)
            {
                TeamResultItem allTeamResultItem = allTeamResultItemList[i];
                allTeamResultItem.DisplayAddFriendButton();
            }
        }

        void SwitchToReportButtons()
        {
            for (int i = 0; i < allTeamResultItemList.Count; i++)
            {
                TeamResultItem allTeamResultItem = allTeamResultItemList[i];
                allTeamResultItem.DisplayReportButton();
            }
        }

        /// <summary>
        /// BattleCostTime is truncated to int before formatting, so any fractional part is dropped.
        /// </summary>
        private string getFightTime()
        {
            int time = (int)SimpleSingleton<DataManager>.Instance.GlobalData.BattleCostTime;
            return TimeUtil.FormatTime(time, 1);
        }

        //加载各teamITem内容
        void UpdateFriendlyTeamResultItems()
        {
            // Row count equals myTeamInfos.Count; with an empty list no rows are created.
            if (null == mMyTeamItem)
            {
                mMyTeamItem = GetChildUIScript<MultplyItem>("BattleInfoView/MyTeamPanel/MyTeamItemContains");
                mMyTeamItem.SetAndExeOnInit(myTeamInfos.Count, CreateFriendlyTeamInfo);
            }
        }

        void UpdateEnemyTeamResultItems()//底部
        {
            if (null == mOtherTeamItem)
            {
                mOtherTeamItem = GetChildUIScript<MultplyItem>("BattleInfoView/OtherTeamPanel/OtherTeamItemContains");
                mOtherTeamItem.SetAndExeOnInit(otherTeamInfos.Count, CreateEnemyTeamInfo);
            }
        }

        //创建Enemy
        private void CreateEnemyTeamInfo(Transform trans, int index)
        {
            // The boolean marks the side, true for friendly rows and false for enemy rows; all
            // rows share the icon loader and the BattleComplete result type.
            TeamResultItem item = new TeamResultItem(trans, index, mCurMode, otherTeamInfos[index], false, mIconLoader, TeamResultItem.ResultType.BattleComplete);
            allTeamResultItemList.Add(item);
        }

        //创建Friend
        private void CreateFriendlyTeamInfo(Transform trans, int index)
        {
            TeamResultItem item = new TeamResultItem(trans, index, mCurMode, myTeamInfos[index], true, mIconLoader, TeamResultItem.ResultType.BattleComplete);
            allTeamResultItemList.Add(item);
        }

        //设置输赢
        private void SetWinOrLose()
        {

            // All three labels are hidden first, so exactly one ends up visible.
            mVictoryStr.gameObject.SetActive2( false);
            mDefeatStr.gameObject.SetActive2( false);
            mDrawStr.gameObject.SetActive2( false);
            // Any result other than 1 or -1 takes the draw branch, not only 0.
            int isWin = SimpleSingleton<GlobalFunction>.Instance.GetBattleResult();      //1胜利  -1失败 0平局
            if (isWin == 1)
            {
                mRankResultImg.sprite = UIGlobalFunction.Instance.GetPerSonalRankSpriteById("settlement_victoryguang");
                mVictoryStr.gameObject.SetActive2( true);
            }
            else if (isWin == -1)
            {
                mRankResultImg.sprite = UIGlobalFunction.Instance.GetPerSonalRankSpriteById("settlement_defeatguang");
                mDefeatStr.gameObject.SetActive2( true);
            }
            else
            {
                mRankResultImg.sprite = UIGlobalFunction.Instance.GetPerSonalRankSpriteById("settlement_drawguang");
                mDrawStr.gameObject.SetActive2( true);
            }
        }

        private void SetBtns()
        {
            int isWin = SimpleSingleton<GlobalFunction>.Instance.GetBattleResult();      //1胜利  -1失败 0平局
            // Victory and defeat share one button panel; only the back button's text id differs
            // between it and the draw panel (292 against 30006).
            if (isWin == 1 || isWin == -1)
            {
                mWinOrLosePanel.SetActive(true);
                mDrawPanel.SetActive(false);
                mBtnBack = FindChildObj("BtnWinOrLosePanel/BackBtn");
                mBtnPlayAgain = FindChildObj("BtnWinOrLosePanel/PlayAgainBtn");
                mBtnShare = FindChildObj("BtnWinOrLosePanel/ShareBtn");
                mBtnBackText = GetChildUIScript<Text>("BtnWinOrLosePanel/BackBtn/Text");
                mBtnPlayAgainText = GetChildUIScript<Text>("BtnWinOrLosePanel/PlayAgainBtn/Text");
                mBtnShareText = GetChildUIScript<Text>("BtnWinOrLosePanel/ShareBtn/Text");
                mBtnBackText.SetText(ExtensionMethods.GetStringById(292));
                mBtnPlayAgainText.SetText(ExtensionMethods.GetStringById(30007));
                mBtnShareText.SetTextByUpperChar(ExtensionMethods.GetStringById(14018));


            }
            else
            {
                mWinOrLosePanel.SetActive(false);
                mDrawPanel.SetActive(true);
                mBtnBack = FindChildObj("BtnDarwPanel/BackBtn");
                mBtnPlayAgain = FindChildObj("BtnDarwPanel/PlayAgainBtn");
                mBtnShare = FindChildObj("BtnDarwPanel/ShareBtn");
                mBtnBackText = GetChildUIScript<Text>("BtnDarwPanel/BackBtn/Text");
                mBtnPlayAgainText = GetChildUIScript<Text>("BtnDarwPanel/PlayAgainBtn/Text");
                mBtnShareText = GetChildUIScript<Text>("BtnDarwPanel/ShareBtn/Text");

                mBtnBackText.SetText(ExtensionMethods.GetStringById(30006));
                mBtnPlayAgainText.SetText(ExtensionMethods.GetStringById(30007));
                mBtnShareText.SetTextByUpperChar(ExtensionMethods.GetStringById(14018));
            }
            //change text size
            mBtnBackText.fontSize = 40;
            // All three button labels are set to font size 40, whichever panel is used.
            mBtnPlayAgainText.fontSize = 40;
            mBtnShareText.fontSize = 40;

            // Handlers attach to the buttons of the panel chosen above; in Steam UI mode the share
            // button is then hidden.
            initBtnEvent();
            InitSteamUI();
        }
        private void initBtnEvent()
        {
            UGUIClickHandler.Get(mBtnPlayAgain).onPointerClick += ClickStartBtnCallBack;
            UGUIClickHandler.Get(mBtnBack).onPointerClick += ClosePanel;
            UGUIClickHandler.Get(mBtnShare).onPointerClick += SharePanel;
        }

        private void InitSteamUI()
        {
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
            {
                mBtnShare.SetActive2( false);
            }
        }
        /// <summary>
        /// In US test mode it only shows a tip and returns false, staying on this screen.
        /// </summary>
        bool ClickStartBtnCallBack(GameObject obj, PointerEventData data)
        {
            if (ModelActiveConfig.IsInTestModeForUS)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(100001));
                return false;
            }

            // 请求再来一局，战斗结束总得重置数据！！
            SimpleSingleton<DataManager>.Instance.Clear();
            // Unlike ClosePanel, this sets IsNeedBattle before going to the main scene and leaves
            // the rank logic and this panel alone.
            SimpleSingleton<DataManager>.Instance.GlobalData.IsNeedBattle = true;
            SimpleSingleton<GlobalFunction>.Instance.GotoMainScene(ProtoEnum.SCENE_TYPE.PVP_SCENE, true, true);
            return true;
        }
        private void hidePlayagain()
        {
            mBtnPlayAgain.SetActive(false);
            Vector3 pos = mBtnBack.transform.position;
            pos.x = -400;
            mBtnBack.transform.position = pos;
        }

        /// <summary>
        /// Clears data, returns to the main scene, shuts down the battle-result rank logic, then
        /// hides this panel.
        /// </summary>
        bool ClosePanel(GameObject obj, PointerEventData data)
        {
            SimpleSingleton<DataManager>.Instance.Clear();
            SimpleSingleton<GlobalFunction>.Instance.GotoMainScene(ProtoEnum.SCENE_TYPE.PVP_SCENE, true, true);
            GameLogic.Instance.mUILogic.mBattleResultRank.ShutDown(true);
            HidePanel(true);
            return true;
        }
        bool SharePanel(GameObject obj, PointerEventData data)
        {
            // The capture runs as a coroutine on GameLogic over a 1920 by 1080 region from the
            // origin; the share panel opens from its callback, after this handler has already
            // returned true.
            GameLogic.Instance.StartCoroutine(CapturePictureMgr.Ins.SyncCapturePicture((path,texture) =>
            {
                var param = new object[] { PshareChanel.IMAGE, texture };
                UIPanelManager.ShowShareTeanResult(param);
            }, 0, 0, 1920, 1080));
            return true;
        }
        private void OnBattleOverLoadEnd(ref EventArguments e)
        {
            // Un-greys the buttons, then removes the handlers before adding them, so each click
            // handler stays attached only once instead of twice.
            if (mBtnPlayAgain != null && mBtnBack != null)
            {
                GrayUtils.SetObjAndChildsGray(mBtnPlayAgain, false);
                GrayUtils.SetObjAndChildsGray(mBtnBack, false);
                GrayUtils.SetObjAndChildsGray(mBtnShare, false);

                RemoveEvents();
                initBtnEvent();
            }
        }
        /// <summary>
        /// Linear scan of the game mode table; it returns the id of the first row whose mode and
        /// player count both match, or 0 if none does.
        /// </summary>
        private int GetModeID(int modeType, int matchType)
        {
            var data = X_GameMode.Data.list;
            for (int i = 0, max = data.Count; i < max; i++)
            {
                var item = data[i];
                if (item.mode == modeType && item.palyer_num == matchType)
                {
                    return item.id;
                }
            }
            return 0;
        }
        private void SetBtnByLevel()
        {
            var curPlayerLevel = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerCurLevel();
            // The play-again button is hidden while the player's level is below the START_PVE
            // constant; an equal level keeps it.
            var  needlevel = E_ConstantValue.GetIntValue( (int)ECSTYPE.START_PVE);
            if (curPlayerLevel < needlevel)
            {
                mBtnPlayAgain.SetActive(false);
            }
        }
        private void RemoveEvents()
        {
            UGUIClickHandler.Get(mBtnPlayAgain).onPointerClick -= ClickStartBtnCallBack;
            UGUIClickHandler.Get(mBtnBack).onPointerClick -= ClosePanel;
            UGUIClickHandler.Get(mBtnShare).onPointerClick -= SharePanel;
        }

        private bool mDisposed;
        /// <summary>
        /// The mDisposed flag makes every call after the first return at once; each TryDispose
        /// result is written back into its field.
        /// </summary>
        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else { return; }

            base.Dispose();
            RemoveEvents();
            for (int i = 0; i < allTeamResultItemList.Count; i++)
            {
                allTeamResultItemList[i].Dispose();
            }
            myTeamInfos = myTeamInfos.TryDispose();
            otherTeamInfos = otherTeamInfos.TryDispose();
            logic = logic.TryDispose();
            mDicBtnState = mDicBtnState.TryDispose();
            mMyTeamItem = mMyTeamItem.TryDispose();
            mOtherTeamItem = mOtherTeamItem.TryDispose();
            mMapName = mMapName.TryDispose();
            mRankTimeText = mRankTimeText.TryDispose();
            mRankTime = mRankTime.TryDispose();
            mWinOrLosePanel = mWinOrLosePanel.TryDispose();
            mDrawPanel = mDrawPanel.TryDispose();
            mFriendBtn = mFriendBtn.TryDispose();
            mReportBtn = mReportBtn.TryDispose();
            mRankResultImg = mRankResultImg.TryDispose();
            mVictoryStr = mVictoryStr.TryDispose();
            mDefeatStr = mDefeatStr.TryDispose();
            mDrawStr = mDrawStr.TryDispose();
            commonTitleView.TryDispose();
            threeRoadDestroyTowerTitleView.TryDispose();
            mBtnBack = mBtnBack.TryDispose();
            mBtnBackText = mBtnBackText.TryDispose();
            mBtnPlayAgain = mBtnPlayAgain.TryDispose();
            mBtnPlayAgainText = mBtnPlayAgainText.TryDispose();
            mBtnShare = mBtnShare.TryDispose();
            mBtnShareText = mBtnShareText.TryDispose();
        }
    }
}
