/*
 * Shows one past battle: OnShow reads the record from the player history logic, picks the title
 * view by game mode, fills both team lists and shows the map name, duration and result. The
 * constructor registers a top view panel as an affiliated panel with parameters from
 * GetTopViewParam. Team rows are built through MultplyItem callbacks as TeamResultItem objects,
 * which are collected so Dispose can release them.
 */
using System.Collections.Generic;
using TBL;
using UnityEngine;
using UnityEngine.UI;
using X_GameMode = TBL.X_GameMode;

namespace DRALEBEX
{
    public class PanelPlayerHistoryDetailView : BasePanel
    {
        List<BattleResutRankData> mMyTeamDataList;

        List<BattleResutRankData> mOtherTeamDataList;

        XDictionary<GameObject, ulong> mDicObjToUid = new XDictionary<GameObject, ulong>();

        XDictionary<ulong, mPlayerInfo> mDicPlayerInfo = new XDictionary<ulong, mPlayerInfo>();

        HistoryBattleData mHisToryData;

        Image ResultImage;

        Text GameModeText;

        Text GameTimeText;

        BattleResultTitleView commonTitleView;

        ThreeRoadDestroyTowerBattleResultTitleView threeRoadDestroyTowerTitleView;

        MultplyItem mMyteamMult;

        MultplyItem mOtherTeamMult;

        Text mVictoryStr;

        Text mDefeatStr;

        Text mDrawStr;

        /// <summary>
        /// Mode value from the game mode table, or -1 when the id is not found; passed to every
        /// team row.
        /// </summary>
        int currentGameMode;

        bool mIsDisposed = false;

        /// <summary>
        /// Every row built by the two create callbacks; cleared on each refresh and disposed with
        /// the panel.
        /// </summary>
        List<TeamResultItem> allTeamResultItemList = null;

        public PanelPlayerHistoryDetailView()
        {
            panelType = EPanelType.Content;

            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_HISTORY_BATTLE);
            // The affiliated top view is opened as PanelTopView with model id 59 and drawn with
            // the highest sibling index.
            AffiliatedPanelParam affiliatedPanelParam = new AffiliatedPanelParam();
            affiliatedPanelParam.ModelId = 59;
            affiliatedPanelParam.PanelName = "PanelTopView";

            OpenTopViewParam topParam = UIPanelManager.GetTopViewParam(30126, 35, 0, 0, null);
            topParam.parentPanel = this;
            topParam.localUISibling = int.MaxValue;
            
            affiliatedPanelParam.Params = topParam;
            
            topParam.parentPanel = this;
            topParam.localUISibling = int.MaxValue;
            
            AddAffiliatedPanel(affiliatedPanelParam);

            allTeamResultItemList = new List<TeamResultItem>();
        }
        public override void Init()
        {
            ResultImage = this.GetChildUIScript<Image>("Gameresult");
            GameModeText = this.GetChildUIScript<Text>("GameInfo/GameMode");
            GameTimeText = this.GetChildUIScript<Text>("GameInfo/GameTime");

            // Both title views are built once here; OnShow keeps only one of them active.
            commonTitleView = new BattleResultTitleView(FindChildObj("BattleInfoView/CommonTopTitleView").transform, null, null, true);
            commonTitleView.Init();
            threeRoadDestroyTowerTitleView = new ThreeRoadDestroyTowerBattleResultTitleView(FindChildObj("BattleInfoView/ThreeRoadDestroyTowerTopTitleView").transform, null, null, true);
            threeRoadDestroyTowerTitleView.Init();

            mVictoryStr = this.GetChildUIScript<Text>("WinOrLoseImg/Victory");
            mDefeatStr = this.GetChildUIScript<Text>("WinOrLoseImg/Defeat");
            mDrawStr = this.GetChildUIScript<Text>("WinOrLoseImg/Draw");
            InitText();
        }

        private void InitText()
        {
            mVictoryStr.SetTextById(294);
            mDefeatStr.SetTextById(295);
            mDrawStr.SetTextById(296);
        }

        public override void InitEvent()
        {
        }
        public override void OnBack()
        {
        }
        public override void OnDestroy()
        {
        }
        public override void OnHide()
        {
        }

        public override void Dispose()
        {
            // Only the first call continues; later calls return before any release.
            if (mIsDisposed==false)
            {
                mIsDisposed = true;
            }
            else
            {
                return;
            }
            base.Dispose();
            // Releases each team row before the panel's own widgets.
            for(int i = 0;i < allTeamResultItemList.Count;i++)
            {
                allTeamResultItemList[i].TryDispose();
            }
            ResultImage = ResultImage.TryDispose();
            GameModeText = GameModeText.TryDispose();
            GameTimeText = GameTimeText.TryDispose();
            commonTitleView.TryDispose();
            threeRoadDestroyTowerTitleView.TryDispose();
            mMyteamMult = mMyteamMult.TryDispose();
            mOtherTeamMult = mOtherTeamMult.TryDispose();
            mDicObjToUid = mDicObjToUid.TryDispose();
            mDicPlayerInfo = mDicPlayerInfo.TryDispose();
            mVictoryStr = mVictoryStr.TryDispose();
            mDefeatStr = mDefeatStr.TryDispose();
            mDrawStr = mDrawStr.TryDispose();
        }

        public override void OnShow()
        {
            var me = GameLogic.Instance.mUILogic.mPlayerHistoryLogic;
            // Without a history record nothing is refreshed and the panel keeps its previous
            // content.
            mHisToryData = me.GetHistoryData();
            if (mHisToryData != null)
            {
                mMyTeamDataList = me.GetTeamData(true);
                mOtherTeamDataList = me.GetTeamData(false);
                
                currentGameMode = GetModeByGameModeId(mHisToryData.GameMode);

                // Mode 14 uses the three-road tower title view; any other value, including -1,
                // uses the common view.
                if (currentGameMode == 14)
                {
                    commonTitleView.SetActive(false);
                    threeRoadDestroyTowerTitleView.SetActive(true);
                }
                else
                {
                    commonTitleView.SetActive(true);
                    threeRoadDestroyTowerTitleView.SetActive(false);
                }

                UpdateTeamItem();
                SetGameInfoText();
                SetWinInfo();
            }
        }

        private void SetGameInfoText()
        {
            GameModeText.SetText(UIGlobalFunction.Instance.GetMapNameByGameModeId(mHisToryData.GameMode));

            // Duration is end minus begin: begin 1000 and end 1600 give 600, formatted by
            // TimeUtil.
            int time = mHisToryData.GameEndTime - mHisToryData.GameBrginTime;
            GameTimeText.SetText(TimeUtil.FormatTime((uint)time,1U));
        }
 
        public class mPlayerInfo
        {
            public bool IsRejetc;

            public string Name;

            public mPlayerInfo(bool reject, string name)
            {
                IsRejetc = reject;

                Name = name;
            }
        }

        private void SetWinInfo()
        {
            // Returns early when any of the three result labels is missing.
            if (null == mVictoryStr || null == mDefeatStr || null == mDrawStr)
            {
                return;
            }

            // 1 shows victory, 2 defeat, 0 draw: when the winning team id matches neither team,
            // the draw label shows.
            int ret = 0;

            // Only the first entry of each team is read for its team id; an empty team list
            // never matches.
            if(mHisToryData.mMyTeamdDataList.Count > 0 && mHisToryData.mMyTeamdDataList[0].teamId == mHisToryData.WinTeamID)
            {
                ret = 1;
            }
            else if(mHisToryData.mOtherTeamDataList.Count > 0 && mHisToryData.mOtherTeamDataList[0].teamId == mHisToryData.WinTeamID)
            {
                ret = 2;
            }

            mVictoryStr.gameObject.SetActive2(ret == 1);
            mDefeatStr.gameObject.SetActive2(ret == 2);
            mDrawStr.gameObject.SetActive2(ret == 0);
        }

        private void UpdateTeamItem()
        {
            // Both dictionaries and the row list are emptied before rebuilding, so rows from an
            // earlier show are not kept.
            mDicObjToUid.Clear();
            mDicPlayerInfo.Clear();

            allTeamResultItemList.Clear();
            if (null != mMyTeamDataList)
            {
                UpdateBlueTeamData();
            }

            if (null != mOtherTeamDataList)
            {
                UpdateRedTeamData();
            }
        }

        public override void Update()
        {
        }

        private void UpdateBlueTeamData()
        {
            // The container is looked up on first use and reused afterwards.
            if (null == mMyteamMult)
            {
                mMyteamMult = this.GetChildUIScript<MultplyItem>("BattleInfoView/MyTeamPanel/MyTeamItemContains");
            }

            // Passes the row count and a callback that builds one TeamResultItem per row index.
            mMyteamMult.SetAndExeOnInit(mMyTeamDataList.Count, CreateFriendlyTeamItem);
        }

        private void UpdateRedTeamData()
        {
            if (null == mOtherTeamMult)
            {
                mOtherTeamMult = this.GetChildUIScript<MultplyItem>("BattleInfoView/OtherTeamPanel/OtherTeamItemContains");
            }

            mOtherTeamMult.SetAndExeOnInit(mOtherTeamDataList.Count, CreateOtherTeamItem);
        }


        private void CreateFriendlyTeamItem(Transform trans, int index)
        {
            // Rows are built with the history result type and the mode read in OnShow.
            TeamResultItem teamResultItem = new TeamResultItem(trans, index, currentGameMode, mMyTeamDataList[index], true, mIconLoader, TeamResultItem.ResultType.BattleHistory);
            allTeamResultItemList.Add(teamResultItem);
        }

        private void CreateOtherTeamItem(Transform trans, int index)
        {
            TeamResultItem teamResultItem = new TeamResultItem(trans, index, currentGameMode, mOtherTeamDataList[index], true, mIconLoader, TeamResultItem.ResultType.BattleHistory);
            allTeamResultItemList.Add(teamResultItem);
        }

        private int GetModeByGameModeId(int gameModeId)
        {
            X_GameMode.Data.Values values;
            // A missing id logs an error and returns -1.
            if (X_GameMode.Data.map.TryGetValue(gameModeId,out values))
            {
                return values.mode;
            }
            else
            {
                Debug.LogErrorFormat("找不到gamemode {0}的数据", gameModeId);
                return -1;
            }
        }
    }
}
