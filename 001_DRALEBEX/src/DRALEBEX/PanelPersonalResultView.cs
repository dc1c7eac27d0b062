/*
 * Shows the personal result screen after a battle: the win, loss or draw banner, map name and
 * duration, gold and experience rewards, a list of per-stat honor rows, and an experience bar that
 * animates through level-ups. OnShow reads the final report from the first panel parameter and the
 * battle rows from the result-rank logic, fills the reward texts, then calls Update, which builds
 * the detail rows once and starts the experience animation. Two per-tick handlers on the global
 * timer drive the gold count-up and the bar, and OnHide and Dispose remove them. The Next and
 * Share buttons stay grayed with no click handlers until the battle is over, either already at
 * show time or when the battle-over-load-end event arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using proto;
using TBL;
using UnityEngine.Events;
using X_Level = TBL.X_Level;

namespace DRALEBEX
{
    /// <summary>
    /// Init must run before InitEvent and OnShow, since both use the child references it looks up;
    /// the constructor only sets the prefab path.
    /// </summary>
    class PanelPersonalResultView : BasePanelAdapter
    {
        /// <summary>
        /// Battle detail rows for this player; taken from local data for a report with game_id 0
        /// and from the server copy otherwise.
        /// </summary>
        private PanelBattleResultRankLogic.CurBattleData mInfo;

        private PanelBattleResultRankLogic resultLogic;

        /// <summary>
        /// Row objects created for the battle detail list, in creation order.
        /// </summary>
        private List<GameObject> mDetailItemList;

        public class CurBattleDetailInfo
        {

        }

        /// <summary>
        /// Final report passed as the first show parameter; the rewards, averages and duration on
        /// this panel are read from it, so the methods that use it only work after OnShow.
        /// </summary>
        private ClientGameFinalReport mReward;

        private MultplyItem mDetailItem;

        private GameObject mBtnNext;

        private GameObject mBtnShare;

        private Image mRankResultImg;

        private Text mVictoryStr;

        private Text mDefeatStr;

        private Text mDrawStr;

        private Text mMapName;

        private Text mRankTimeText;

        private Text mRankTime;

        private Image mGoldImg;

        private Text mGoldRewardText;

        private Text mAddGoldNum;

        private Text mWeekGoldNum;

        private Text mWeekGoldText;

        private Text mSkinGoldNum;

        private Text mSkinGoldText;

        private Image mGoldImageSkin;

        private Text mDoubleGoldNum;

        private Image mGoldImageWeek;

        private Text GoldLimitText;
        private Text ExpLimitText;
        private Text addGoldText;
        private Text addExpText;

        private GameObject mBtnTips;
        private GameObject mBtnTipsPanel;

        private Text mExpText;

        private Text mAddExpNum;

        private Text mWeekExp;

        private Text mNowLev;

        private Text mNextLev;

        private Text mNowExp;

        private Text mGoldAndExpTips;

        /// <summary>
        /// Fill area of the exp bar; the bar is drawn by setting this rect's width directly.
        /// </summary>
        private RectTransform mLevelProcess;

        /// <summary>
        /// Gold total the count-up stops at, copied from the report's final silver key reward.
        /// </summary>
        private uint mTotalGlodReward;

        /// <summary>
        /// Running gold value shown during the count-up; reset to 0 before each animation.
        /// </summary>
        private uint mTemper = 0;

        /// <summary>
        /// Fraction of the current level already filled when the animation starts, base exp divided
        /// by that level's cost.
        /// </summary>
        private float mSliderBaseValue;

        /// <summary>
        /// Target bar position as level plus fraction, so 4.35 means level 4 with 35 percent
        /// filled.
        /// </summary>
        private float mSliderEndValue;

        private float mNextLevNum;

        /// <summary>
        /// Level numbers shown on the bar labels; Update and SetLevelOnLevUp keep the next level at
        /// or below the max.
        /// </summary>
        private float mNowLevNum;

        /// <summary>
        /// Current animated bar position, in the same level-plus-fraction units as mSliderEndValue.
        /// </summary>
        private float mSliderCurValue = 0;

        /// <summary>
        /// Level the bar is drawn for; starts at the player's level and rises by one each time the
        /// bar crosses a whole level.
        /// </summary>
        private int playerBaseLevel = 0;

        private float playerBaseExp = 0;

        /// <summary>
        /// Exp shown in the level label; starts as base exp plus gained exp and is reduced by each
        /// level cost GetExpSliderEndValue consumes.
        /// </summary>
        private float mendExp = 0;

        private int mFinalBeginExp;

        private bool mIsUpLevel = false;

        /// <summary>
        /// Set on the tick the fraction reaches 1, so the next tick raises the level before
        /// drawing; the bar is drawn full for one tick before it resets.
        /// </summary>
        private bool IsLevUp = false;

        /// <summary>
        /// Number of entries in the level table, used as the highest level.
        /// </summary>
        private int mMaxLevel;

        /// <summary>
        /// Exp cost of the last table entry; shown in the exp label once the level is held at the
        /// max.
        /// </summary>
        private int mMaxUpgradeCost;

        public PanelPersonalResultView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_PERSONALRESULT_PATH);
        }

        public override void Init()
        {
            mDetailItemList = new List<GameObject>();
            mBtnNext = FindChildObj("BtnNext");
            mBtnShare = FindChildObj("BtnShare");
            mRankResultImg = this.GetChildUIScript<Image>("WinOrLoseImg");
            mVictoryStr = this.GetChildUIScript<Text>("WinOrLoseImg/Victory");
            mDefeatStr = this.GetChildUIScript<Text>("WinOrLoseImg/Defeat");
            mDrawStr = this.GetChildUIScript<Text>("WinOrLoseImg/Draw");
            mMapName = this.GetChildUIScript<Text>("RankInfo/MapName");
            mRankTimeText = this.GetChildUIScript<Text>("RankInfo/GameTime");
            mRankTime = this.GetChildUIScript<Text>("RankInfo/Time");
            mGoldImg = this.GetChildUIScript<Image>("GoldImg");
            mGoldRewardText = this.GetChildUIScript<Text>("GoldText");
            mAddGoldNum = this.GetChildUIScript<Text>("NowGold");
            mWeekGoldNum = this.GetChildUIScript<Text>("goldcontainer/WeekGold");
            mDoubleGoldNum = this.GetChildUIScript<Text>("goldcontainer/WeekGold/AddGold");
            mGoldImageWeek = this.GetChildUIScript<Image>("goldcontainer/WeekGold/GoldImage");
            mSkinGoldText = this.GetChildUIScript<Text>("goldcontainer/SkinGold");
            mSkinGoldNum = this.GetChildUIScript<Text>("goldcontainer/SkinGold/AddSkinGold");
            mGoldImageSkin = this.GetChildUIScript<Image>("goldcontainer/SkinGold/GoldImage");
            mWeekGoldText = this.GetChildUIScript<Text>("WeekGoldText");
            mBtnTips = FindChildObj("BtnTips");
            mBtnTipsPanel = FindChildObj("BtnTipsPanel");
            GoldLimitText = mBtnTipsPanel.GetChildUIScript<Text>("GoldLimitText");
            ExpLimitText = mBtnTipsPanel.GetChildUIScript<Text>("ExpLimit");
            addGoldText = mBtnTipsPanel.GetChildUIScript<Text>("GoldText");
            addExpText = mBtnTipsPanel.GetChildUIScript<Text>("ExpText");
            mGoldAndExpTips = mBtnTipsPanel.GetChildUIScript<Text>("TipText");
            mExpText = this.GetChildUIScript<Text>("ExpText");
            mAddExpNum = this.GetChildUIScript<Text>("NowExp");
            mWeekExp = this.GetChildUIScript<Text>("WeekExp");
            mNowLev = this.GetChildUIScript<Text>("NowLev");
            mNextLev = this.GetChildUIScript<Text>("NextLev");
            mNowExp = this.GetChildUIScript<Text>("LevelExp");
            mLevelProcess = this.GetChildUIScript<RectTransform>("SliderExp/Fill Area");
            // Max level and its cost come from the last table entry, so the level table must be
            // non-empty here.
            mMaxLevel = X_Level.Data.list.Count;
            mMaxUpgradeCost = X_Level.Data.list[mMaxLevel - 1].exp;
            InitCommendText();
            InitSteam();
        }

        /// <summary>
        /// On the Steam UI mode the Share button is hidden and Next is moved to x 0 of its anchor,
        /// keeping its y and z; other modes keep the layout as authored.
        /// </summary>
        private void InitSteam()
        {
            bool isShow = true;
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
            {
                isShow = false;
                RectTransform rt = mBtnNext.transform as RectTransform;
                rt.anchoredPosition3D = new Vector3(0, rt.anchoredPosition3D.y, rt.anchoredPosition3D.z);
            }
            mBtnShare.SetActive2(isShow);
        }

        /// <summary>
        /// Fills fixed labels from string table ids once at init; per-battle values are written
        /// later in OnShow and Update.
        /// </summary>
        private void InitCommendText()
        {
            mGoldRewardText.SetText(ExtensionMethods.GetStringById(9607));
            UIGlobalFunction.Instance.SetTextAttrByLine(mGoldRewardText, 3);
            mRankTimeText.SetText(ExtensionMethods.GetStringById(30005));
            mExpText.SetText(ExtensionMethods.GetStringById(30003));
            mGoldAndExpTips.SetTextById(298);
            Text tex = mBtnNext.GetChildUIScript<Text>("Text");
            Text tex1 = mBtnShare.GetChildUIScript<Text>("Text");
            tex.SetText(ExtensionMethods.GetStringById(30004));
            tex1.SetTextByUpperChar(ExtensionMethods.GetStringById(14018));
            GoldLimitText.SetTextById(30020);
            UIGlobalFunction.Instance.SetTextAttrByLine(GoldLimitText, 2);
            ExpLimitText.SetTextById(30021);
            mVictoryStr.SetTextById(294);
            mDefeatStr.SetTextById(295);
            mDrawStr.SetTextById(296);
        }

        /// <summary>
        /// The tips panel is visible only while the tips button is held: pointer down shows it and
        /// pointer up hides it.
        /// </summary>
        public override void InitEvent()
        {
            PanelEvents.notifier.Regist(E_GameEvent.ON_BATTLEOVERLOAD_END, OnBattleOverLoadEnd);
            UGUIUpDownHandler.Get(mBtnTips).onPointerDown += OnTipsBtnPress;
            UGUIUpDownHandler.Get(mBtnTips).onPointerUp += OnTipsBtnPressUp;
        }

        void OnTipsBtnPress(GameObject obj, PointerEventData data)
        {
            mBtnTipsPanel.SetActive2(true);
        }

        void OnTipsBtnPressUp(GameObject obj, PointerEventData data)
        {
            mBtnTipsPanel.SetActive2(false);
        }

        /// <summary>
        /// Hides this panel and opens the team result panel; the rating prompt opens on top only
        /// when RateAppMgr's check passes.
        /// </summary>
        bool OnClickNext(GameObject obj, PointerEventData data)
        {
            HidePanel(true);
            UIPanelManager.ShowPanelByCanvas2(UI_PANEL_NAME.PANEL_TEAM_RESULT_VIEW);
            bool isshow = RateAppMgr.Ins.Check();
            if (isshow)
            {
                UIPanelManager.ShowPanelByCanvas2(UI_PANEL_NAME.PANEL_ESTIMATE_TIP);
            }
            return true;
        }

        /// <summary>
        /// Clears the button and event subscriptions before dropping references; the tips handlers
        /// and timer handlers are removed in RemoveEvents instead.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(mBtnNext).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnShare).RemoveAllHandler();

            PanelEvents.notifier.Remove(E_GameEvent.ON_BATTLEOVERLOAD_END, OnBattleOverLoadEnd);

            mInfo = null;
            resultLogic = null;
            mDetailItemList.Clear();
            mDetailItemList = null;
            mReward = null;
            mDetailItem = null;
            mBtnNext = null;
            mBtnShare = null;
            mRankResultImg = null;
            mVictoryStr = null;
            mDefeatStr = null;
            mDrawStr = null;
            mMapName = null;
            mRankTimeText = null;
            mRankTime = null;
            mGoldImg = null;
            mGoldRewardText = null;
            mAddGoldNum = null;
            mWeekGoldNum = null;
            mWeekGoldText = null;
            mExpText = null;
            mAddExpNum = null;
            mWeekExp = null;
            mNowLev = null;
            mNextLev = null;
            mNowExp = null;
        }

        public override void OnHide()
        {
            SetUpdateHandlerUpdateGlodRewardText(false);
            SetUpdateHandlerAddSliderValue(false);
        }

        public override void OnShow()
        {
            resultLogic = GameLogic.Instance.mUILogic.mBattleResultRank;
            // A missing parameter, or one of another type, leaves mReward null, which skips the
            // reward texts and the exp animation.
            mReward = m_params[0] as ClientGameFinalReport;
            if(mReward != null && mReward.game_id == 0)            //新手引导通关翻牌界面
            {
                mInfo = resultLogic.GetCurBattleData();
            }
            else
            {
                mInfo = resultLogic.GetCurBattleByServer();
            }
            if (mReward != null)
            {
                SetGoldAndExp(mReward);
            }

            // If the battle is already over the buttons are wired now; otherwise they are grayed
            // and OnBattleOverLoadEnd later ungrays and wires them.
            if (DataManager.Instance.IsBattleOver)
            {
                initBtnEvent();
            }
            else
            {
                GrayUtils.SetObjAndChildsGray(mBtnNext, true);
                GrayUtils.SetObjAndChildsGray(mBtnShare, true);
            }
            // Calling Update here fills the time, map, detail rows and level labels as soon as the
            // panel shows.
            Update();
            SetWinOrLose();
            GlobalFunction.Instance.LoadBattleOverScene();
        }

        private void ShowSyncTips(bool isShow = false)
        {
            if (isShow && GameConfig.CanShowSyncTips)
            {
                UIPanelManager.ShowTipsWithText("本局结算不同步");
            }
        }

        /// <summary>
        /// Sums gold entries by reason: PERSON entries feed the weekly bonus row and
        /// SKIN_SILVER_BONUS entries feed the skin bonus row, other reasons are not summed. For
        /// example PERSON 20, SKIN_SILVER_BONUS 10 and one other entry of 5 give weekTotalGold 20
        /// and skinTotalGold 10.
        /// </summary>
        private void SetGoldAndExp(ClientGameFinalReport reward)
        {
            PbRoleGameInfo info = DataManager.Instance.PlayerInfo.GetGameInfo();
            List<ClientGameFinalReport.RewardItem> listGold = reward.silver_key_reward_list;
            mTotalGlodReward = reward.silver_key_reward_final;
            int weekTotalGold = 0;
            int skinTotalGold = 0;
            for (int i = 0; i < listGold.Count; i++)
            {
                ClientGameFinalReport.RewardItem item = listGold[i];
                if (item.reason == (uint)eAwardsTrigger.PERSON)
                {
                    weekTotalGold += item.value;
                }
                if (item.reason == (uint)eAwardsTrigger.SKIN_SILVER_BONUS)
                {
                    skinTotalGold += item.value;
                }
            }
            mWeekGoldNum.SetTextById(998);
            mDoubleGoldNum.SetText("+" + weekTotalGold + ")");
            // Both bonus rows are hidden once today's rewarded gold has reached the report's
            // limit, even when their sums are positive.
            bool overDailyLimit = info.silver_key_rewarded_today >= reward.silver_key_reward_limit;

            mSkinGoldText.gameObject.SetActive(skinTotalGold > 0 && !overDailyLimit);
            mWeekGoldNum.gameObject.SetActive(weekTotalGold > 0 && !overDailyLimit);
            mSkinGoldText.SetText(ExtensionMethods.GetStringById(1013));
            mSkinGoldNum.SetText("+" + skinTotalGold + ")");
            // The count-up starts only after mTotalGlodReward was set above, since it counts
            // toward that value.
            PlayGlodRewardAnimation();
            // The tips panel shows today's gold against the daily limit and this week's exp
            // against the exp limit.
            addGoldText.SetText(info.silver_key_rewarded_today + "/<color=#a7d4da>" + reward.silver_key_reward_limit + "</color>");
            addExpText.SetText(info.exp_rewarded_this_week + "/<color=#ac9e60>" + reward.exp_reward_limit + "</color>");

            List<ClientGameFinalReport.RewardItem> listExp = reward.exp_reward_list;
            uint totalExp = reward.exp_reward_final;
            int weekExp = 0;

            // Only PERSON exp entries are summed for the weekly line; the large exp number is the
            // report's final exp.
            for (int i = 0; i < listExp.Count; i++)
            {
                ClientGameFinalReport.RewardItem item = listExp[i];
                if (item.reason == (uint)eAwardsTrigger.PERSON)
                {
                    weekExp += item.value;
                }
            }
            mWeekExp.gameObject.SetActive(weekExp > 0);
            mWeekExp.SetText(string.Format(ExtensionMethods.GetStringById(994), weekExp));
            mAddExpNum.SetText("+" + totalExp.ToString());
        }

        /// <summary>
        /// Rows are built only on the first call, because mDetailItem is null only until this runs;
        /// later Update calls do nothing here. With no battle rows the container is looked up but
        /// no rows are made.
        /// </summary>
        void UpdateBattleDetail()
        {
            if (mDetailItem == null)
            {
                mDetailItem = this.GetChildUIScript<MultplyItem>("ResultDetailPanel/DetailContanis");
                if (mInfo != null && mInfo.ListCurBattle != null)
                {
                    mDetailItem.SetAndExeOnInit(mInfo.ListCurBattle.Count, CreateDetailInfo);
                }
            }
        }

        /// <summary>
        /// Per-row callback given to the detail container with the row transform and the entry
        /// index; it keeps the row object and fills it.
        /// </summary>
        void CreateDetailInfo(Transform trans, int index)
        {
            mDetailItemList.Add(trans.gameObject);
            SetDetailInfoToFrame(trans, index);
        }

        /// <summary>
        /// Rows are styled by rank: rank 0 gets the MVP background and gold tones, ranks 1 and 2
        /// the normal background with white rank text, and rank 3 and above the normal background
        /// with teal rank text.
        /// </summary>
        void SetDetailInfoToFrame(Transform trans, int index)
        {
            uint SceneModeType = (uint)DataManager.Instance.GlobalData.CurSceneModeType;
            // A null entry leaves its row as created.
            if (mInfo.ListCurBattle[index] == null)
                return;
            int temParam = mInfo.ListCurBattle[index].Num;
            int temRank = mInfo.ListCurBattle[index].Rank;
            int temType = mInfo.ListCurBattle[index].Type;
            int enemyCamp = (int)DataManager.Instance.mFightListInfo.mMyRoleInfo.match_role.sid;

            PersonalResultItemDesc temPerResData = trans.GetComponent<PersonalResultItemDesc>();
            // In scene mode 2 a type 8 row is hidden, though it is still filled below.
            if (SceneModeType == 2 && temType == 8)
            {
                trans.gameObject.SetActive(false);
            }

            temPerResData.mAvaregeText.SetTextByUpperChar(ExtensionMethods.GetStringById(30012));
            temPerResData.mRankSprit.sprite = UIGlobalFunction.Instance.GetBattleHonorSpriteByRank(temRank, temType);
            temPerResData.mAvaregeNum.SetText(GetAvgByType(temType).ToString());
            string rankText = GetTextByRank(temRank);
            temPerResData.mRankText.SetTextByUpperChar(rankText);

            CreateEffect(trans, temRank, temType);

            temPerResData.mHonorName.SetTextByUpperChar(GetTextByType(temType));
            temPerResData.mDetailNum.SetText(temParam.ToString());
            temPerResData.mAvaregeNum.gameObject.SetActive(true);
            temPerResData.mAvaregeText.gameObject.SetActive(true);
            if (temRank == 0)
            {
                temPerResData.mMvpDi.SetActive(true);
                temPerResData.mNormalDi.SetActive(false);
                temPerResData.mAvaregeText.color = new Color(0.87058824f, 0.8235294f, 0.63529414f);
                temPerResData.mAvaregeNum.color = new Color(0.87058824f, 0.8235294f, 0.63529414f);
                temPerResData.mHonorName.color = new Color(1.0f, 0.827451f, 0.4117647f);
                temPerResData.mRankTextImg.color = new Color(1.0f, 0.827451f, 0.4117647f,0.3f);
                temPerResData.mRankText.color = new Color(1.0f, 0.7529412f, 0f);
            }
            else
            {
                temPerResData.mMvpDi.SetActive(false);
                temPerResData.mNormalDi.SetActive(true);
                Color rankColor = temRank > 2 ? new Color(0.2901961f, 0.5764706f, 0.63529414f) : new Color(1.0f, 1.0f, 1.0f);
                temPerResData.mAvaregeText.color = new Color(0.627451f, 0.81960785f, 0.80784315f);
                temPerResData.mAvaregeNum.color = new Color(0.627451f, 0.81960785f, 0.80784315f);
                temPerResData.mHonorName.color = new Color(0.5137255f, 0.99215686f, 0.99607843f);
                temPerResData.mRankTextImg.color = new Color(0.5137255f, 0.99215686f, 0.99607843f,0.3f);
                temPerResData.mRankText.color = rankColor;
            }
        }

        /// <summary>
        /// Gold icon effects are made only for ranks 0 to 2 and for stat types 7, 11, 2, 6 and 1.
        /// The effect is the type's base enum value offset by rank, so rank 0 uses the named value
        /// and ranks 1 and 2 the next values in order.
        /// </summary>
        void CreateEffect(Transform trans, int rank, int type)
        {
            if (rank >= 3)
            {
                return;
            }
            eUIEffectType effectType = eUIEffectType.None;
            switch (type)
            {
                case 7:
                    effectType = eUIEffectType.PanelBattleResultPersonalDataJishaItemGoldIconEffect;
                    break;
                case 11:
                    effectType = eUIEffectType.PanelBattleResultPersonalDataDeadItemGoldIconEffect;
                    break;
                case 2:
                    effectType = eUIEffectType.PanelBattleResultPersonalDataZhiliaoItemGoldIconEffect;
                    break;
                case 6:
                    effectType = eUIEffectType.PanelBattleResultPersonalDataChengshouItemGoldIconEffect;
                    break;
                case 1:
                    effectType = eUIEffectType.PanelBattleResultPersonalDataShanghaiItemGoldIconEffect;
                    break;
                default:
                    break;
            }
            effectType = effectType + rank;
            if (effectType != eUIEffectType.None)
            {
                // The effect sits at a fixed local offset of (19, 69) inside the row.
                SimpleSingleton<UIEffectManager>.Instance.CreateEffect(effectType, trans, new Vector3(19f, 69f, 0f));
            }
        }

        /// <summary>
        /// Maps a stat type to the report's average for that stat; unlisted types give 0. It reads
        /// mReward, so a report must be present.
        /// </summary>
        int GetAvgByType(int type)
        {
            switch (type)
            {
                case 1:
                    return mReward.avg_damage;
                case 2:
                    return mReward.avg_cure;
                case 3:
                    return mReward.avg_professional_data;
                case 6:
                    return mReward.avg_damaged;
                case 7:
                    return mReward.avg_kill_and_assist;
                case 8:
                    return mReward.avg_objective_time;
                case 11:
                    return mReward.avg_death;
            }
            return 0;
        }

        /// <summary>
        /// Maps a stat type to the string table name shown on the row; unlisted types give an empty
        /// string.
        /// </summary>
        string GetTextByType(int type)
        {
            switch (type)
            {
                case 1:
                    return ExtensionMethods.GetStringById(981);
                case 2:
                    return ExtensionMethods.GetStringById(982);
                case 3:
                    return ExtensionMethods.GetStringById(981);
                case 6:
                    return ExtensionMethods.GetStringById(983);
                case 7:
                    return ExtensionMethods.GetStringById(992);
                case 8:
                    return ExtensionMethods.GetStringById(30013);
                case 11:
                    return ExtensionMethods.GetStringById(30026);
            }
            return string.Empty;
        }

        /// <summary>
        /// SSS, S and A ranks each get their own label; every other rank shares one label.
        /// </summary>
        string GetTextByRank(int rank)
        {
            if(rank == (int)eHonorRank.SSS)
            {
                return ExtensionMethods.GetStringById(30015);
            }
            else if (rank == (int)eHonorRank.S)
            {
                return ExtensionMethods.GetStringById(30016);
            }
            else if (rank == (int)eHonorRank.A)
            {
                return ExtensionMethods.GetStringById(30017);
            }
            else
            {
                return ExtensionMethods.GetStringById(30019);
            }
        }

        /// <summary>
        /// The exp animation starts here only while no slider handler is registered, so it starts
        /// once per show; OnHide removes the handler so the next show restarts it.
        /// </summary>
        public override void Update()
        {
            UpdateBattleDetail();
            mRankTime.SetText(getFightTime());
            int SceneModeType = DataManager.Instance.GlobalData.CurSceneModeType;
            mMapName.SetText(UIGlobalFunction.Instance.GetBattleModeName((uint)SceneModeType));
            if (mAddSliderValue == null)
            {
                PlayExpSliderAnimation();
            }
            // Keeps the next-level label from naming a level past the table.
            if (mNextLevNum > mMaxLevel)
            {
                mNextLevNum = mMaxLevel;
            }
            mNowLev.SetText(mNowLevNum.ToString());
            mNextLev.SetText(mNextLevNum.ToString());
            if (X_Level.Data.map.TryGetValue((int)mNowLevNum, out X_Level.Data.Values values))
            {
                // The exp label is capped at the level's cost, so 170 exp against a cost of 100
                // shows 100/100.
                float shownExp = mendExp > values.exp ? values.exp : mendExp;
                mNowExp.SetText(shownExp.ToString() + "/<color=#488b95>" + values.exp.ToString() + "</color>");
            }
        }

        /// <summary>
        /// All three result texts are hidden first so exactly one ends up shown: 1 is a victory, -1
        /// a defeat and any other value a draw, each with its own banner sprite.
        /// </summary>
        void SetWinOrLose()
        {
            mVictoryStr.gameObject.SetActive2(false);
            mDefeatStr.gameObject.SetActive2(false);
            mDrawStr.gameObject.SetActive2(false);
            int bInt = (int)GlobalFunction.Instance.GetBattleResult();
            if (bInt == 1)
            {
                mRankResultImg.sprite = UIGlobalFunction.Instance.GetPerSonalRankSpriteById("settlement_victoryguang");
                mVictoryStr.gameObject.SetActive2(true);
            }
            else if (bInt == -1)
            {
                mRankResultImg.sprite = UIGlobalFunction.Instance.GetPerSonalRankSpriteById("settlement_defeatguang");
                mDefeatStr.gameObject.SetActive2(true);
            }
            else
            {
                mRankResultImg.sprite = UIGlobalFunction.Instance.GetPerSonalRankSpriteById("settlement_drawguang");
                mDrawStr.gameObject.SetActive2(true);
            }
        }

        /// <summary>
        /// Besides formatting the duration, this stores it in the global BattleCostTime on every
        /// call.
        /// </summary>
        string getFightTime()
        {
            int time = (int)mReward.game_duration;
            DataManager.Instance.GlobalData.BattleCostTime = time;
            return TimeUtil.FormatTime(time);
        }

        /// <summary>
        /// Resets the counter and registers the count-up; if it is already registered only the
        /// counter restarts.
        /// </summary>
        void PlayGlodRewardAnimation()
        {
            mTemper = 0;
            SetUpdateHandlerUpdateGlodRewardText(true);
        }

        /// <summary>
        /// Adds 8 per tick until the total is reached, then writes the exact total and returns
        /// true. For a total of 30 the label shows +8, +16, +24, then +30 because 32 passed the
        /// total; a total of 0 shows +0 on the first tick. While the panel is closed nothing
        /// changes and it returns false.
        /// </summary>
        bool UpdateGlodRewardText(float t)
        {
            if (IsOpen())
            {
                if (mTemper < mTotalGlodReward)
                {
                    mTemper += 8;
                }
                if (mTemper >= mTotalGlodReward)
                {
                    mAddGoldNum.text = "+" + mTotalGlodReward + string.Empty;
                    return true;
                }
                mAddGoldNum.text = "+" + mTemper + string.Empty;
            }
            return false;
        }

        Func<float, bool> mUpdateGlodRewardText;

        /// <summary>
        /// Keeps the registered delegate in a field so the same instance is later removed and
        /// repeated adds do not register it twice.
        /// </summary>
        void SetUpdateHandlerUpdateGlodRewardText(bool add)
        {
            if (add)
            {
                if (mUpdateGlodRewardText == null)
                {
                    mUpdateGlodRewardText = UpdateGlodRewardText;
                    GlobalLogic.gTimer.AddUpdateHandler(mUpdateGlodRewardText);
                }
            }
            else
            {
                if (mUpdateGlodRewardText != null)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateGlodRewardText);
                    mUpdateGlodRewardText = null;
                }
            }
        }

        bool OnTestClick(GameObject obj, PointerEventData data)
        {
            PlayExpSliderAnimation();
            return true;
        }

        /// <summary>
        /// Reads the player's level and exp from global data and the level's cost from the level
        /// table; with no report, or a level missing from the table, no animation is set up.
        /// Example: level 3, 50 exp and a cost of 100 give a base fraction of 0.5 and a start
        /// position of 3.5.
        /// </summary>
        public void PlayExpSliderAnimation(uint adexp = 0)
        {
            if (mReward == null)
            {
                return;
            }
            playerBaseLevel = DataManager.Instance.GlobalData.CurPlayerLevel;
            playerBaseExp = DataManager.Instance.GlobalData.CurPlayerExp;
            uint gotExp = mReward.exp_reward_final;
            if (X_Level.Data.map.TryGetValue(playerBaseLevel, out X_Level.Data.Values values))
            {
                float playerForwardLevelExp = values.exp;
                mSliderBaseValue = playerBaseExp / playerForwardLevelExp;
                mSliderCurValue = playerBaseLevel + mSliderBaseValue;

                // A zero fraction still gives the fill a width of 1 rather than 0; otherwise the
                // width is the fraction times 1505.
                var playe = mSliderBaseValue == 0.0f ? new Vector2(1, mLevelProcess.sizeDelta.y) : new Vector2(mSliderBaseValue * 1505, mLevelProcess.sizeDelta.y);
                mLevelProcess.sizeDelta = playe;

                // Base plus gained exp is what GetExpSliderEndValue consumes level by level, and
                // that call also lowers mendExp as it goes.
                mendExp = playerBaseExp + gotExp;
                mSliderEndValue = GetExpSliderEndValue(mendExp, playerForwardLevelExp, playerBaseLevel);

                mNowLevNum = playerBaseLevel;
                mNextLevNum = mNowLevNum + 1;
                if (mNextLevNum == mNowLevNum)
                {
                    mNextLevNum += 1;
                }
                if (mNextLevNum > mMaxLevel)
                {
                    mNextLevNum = mMaxLevel;
                }

                SetUpdateHandlerAddSliderValue(true);
            }
        }

        /// <summary>
        /// Returns the end bar position and also stores it in mSliderEndValue. If endExp is below
        /// the current cost the result is level plus endExp over that cost. Otherwise each table
        /// entry from index curLevel - 1 whose cost fits is subtracted and the level raised.
        /// Example: level 3, endExp 170, list[2] costing 100 and list[3] costing 200 give level 4
        /// with 70 left, so 4 + 70/200 = 4.35.
        /// </summary>
        float GetExpSliderEndValue(float endExp, float upLevelCostExp, int curLevel)
        {
            int endLevel = curLevel;
            if (endExp >= upLevelCostExp)                  //经验计算
            {
                // When the level is already past the max, the end value is max level plus 1.
                if (curLevel > mMaxLevel) //当前等级 超过最大等级
                {
                    mSliderEndValue = mMaxLevel + 1;
                    return mSliderEndValue;
                }
                else
                {
                    mIsUpLevel = true;
                    float levelCost = 0f;
                    for (int i = curLevel - 1; i < X_Level.Data.list.Count - 1; i++)
                    {
                        X_Level.Data.Values values = X_Level.Data.list[i];
                        if (endExp >= values.exp)
                        {
                            endLevel++;
                            endExp -= values.exp;//每次减少升级经验
                            mendExp -= values.exp; //已有经验
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (endLevel > mMaxLevel)
                    {
                        mSliderEndValue = mMaxLevel + 1;
                    }
                    else
                    {
                        // The leftover exp becomes a fraction of the cost at list index endLevel -
                        // 1.
                        levelCost = X_Level.Data.list[endLevel - 1].exp; //升到下一级所需经验
                        mSliderEndValue = endLevel + endExp / levelCost;
                    }
                    return mSliderEndValue;
                }
            }
            else
            {
                mSliderEndValue = endLevel + endExp / upLevelCostExp;
            }
            return mSliderEndValue;
        }

        Func<float, bool> mAddSliderValue;
        /// <summary>
        /// Per-tick bar handler: moves the position 0.02 toward the end value, clamped to it, and
        /// sets the fill width to the fraction within the drawn level times 1505. Going from 3.5 to
        /// 4.35 takes about 43 ticks, and the labels switch to level 4 on the tick after the
        /// position reaches 4.
        /// </summary>
        bool AddSliderValue(float t)
        {
            if (IsOpen())
            {
                if (mSliderCurValue <= mSliderEndValue)
                {
                    mSliderCurValue += 0.02f;
                    if (mSliderCurValue > mSliderEndValue)
                    {
                        mSliderCurValue = mSliderEndValue;
                    }
                    if (IsLevUp)
                    {
                        playerBaseLevel += 1;
                        IsLevUp = false;
                        SetLevelOnLevUp();
                    }
                    float levelFraction = mSliderCurValue - playerBaseLevel;
                    // levelFraction is the fraction within the shown level. A value of 1 or more means the
                    // bar crossed into the next level.
                    IsLevUp = levelFraction >= 1;
                    // Once the drawn level is past the max, the bar is drawn full and the handler
                    // returns true.
                    if (playerBaseLevel > mMaxLevel)
                    {
                        mLevelProcess.sizeDelta = new Vector2(1505, mLevelProcess.sizeDelta.y);
                        return true;
                    }
                    // The fill is hidden while the fraction is exactly 0.
                    mLevelProcess.gameObject.SetActive2(levelFraction != 0);
                    mLevelProcess.sizeDelta = new Vector2(levelFraction * 1505, mLevelProcess.sizeDelta.y);
                    return false;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Refreshes the labels after the bar crosses a level. A level past the max is held at the
        /// max and the exp label then shows the max level's cost; the next-level label never
        /// exceeds the max.
        /// </summary>
        void SetLevelOnLevUp()
        {
            if (playerBaseLevel > mMaxLevel)
            {
                playerBaseLevel = mMaxLevel;
                mendExp = mMaxUpgradeCost;
            }
            int nextLevel = playerBaseLevel + 1;
            if (nextLevel > mMaxLevel)
            {
                nextLevel = mMaxLevel;
            }
            mNowLevNum = playerBaseLevel;
            mNextLevNum = nextLevel;
            mNowLev.SetText(playerBaseLevel.ToString());
            mNextLev.SetText(nextLevel.ToString());
            if (X_Level.Data.map.TryGetValue(playerBaseLevel, out X_Level.Data.Values values))
            {
                float shownExp = mendExp > values.exp ? values.exp : mendExp;
                mNowExp.SetText(shownExp.ToString() + "/<color=#488b95>" + values.exp.ToString() + "</color>");
            }
        }

        /// <summary>
        /// Same single-registration rule as the gold handler; Update relies on this field being
        /// null to know the bar animation has not started.
        /// </summary>
        void SetUpdateHandlerAddSliderValue(bool add)
        {
            if (add)
            {
                if (mAddSliderValue == null)
                {
                    mAddSliderValue = AddSliderValue;
                    GlobalLogic.gTimer.AddUpdateHandler(mAddSliderValue);
                }
            }
            else
            {
                if (mAddSliderValue != null)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mAddSliderValue);
                    mAddSliderValue = null;
                }
            }
        }

        /// <summary>
        /// Used in the game_id 0 flow once the guide flag is off; it only dispatches the guide-end
        /// command.
        /// </summary>
        bool OnContinuClickInGuid(GameObject obj, PointerEventData data)
        {
            E_GameEvent.sNotifier.DispatchCmd(E_GameEvent.BATTLE_GUIDE_END);
            return true;
        }

        /// <summary>
        /// Captures a 1920 by 1080 area from 0,0 in a coroutine run on GameLogic, then opens the
        /// share panel with 0 and the captured texture as arguments.
        /// </summary>
        bool OnBtnShare(GameObject obj, PointerEventData data)
        {
            GameLogic.Instance.StartCoroutine(CapturePictureMgr.Ins.SyncCapturePicture((string path, Texture2D texture) => {
                object[] args = new object[2] { 0, texture };
                UIPanelManager.ShowShareTeanResult(args);
            }, 0, 0, 1920, 1080));
            return true;
        }

        void GetGuidReward()
        {
            RedeemNoviceGuideRewardReq req = new RedeemNoviceGuideRewardReq();
            NetworkManagerSend.Instance.SendCmd((uint)proto.CMD.MainSvrCmd.REDEEM_NOVICE_GUIDE_REWARD_REQ, (uint)proto.CMD.MainSvrCmd.REDEEM_NOVICE_GUIDE_REWARD_RSP, req);
        }

        /// <summary>
        /// Does nothing when the panel is closed or its button references were cleared; otherwise
        /// ungrays both buttons and wires them, which is how grayed buttons become usable.
        /// </summary>
        void OnBattleOverLoadEnd(ref EventArguments e)
        {
            if (IsOpen() && mBtnNext != null)
            {
                GrayUtils.SetObjAndChildsGray(mBtnNext, false);
                GrayUtils.SetObjAndChildsGray(mBtnShare, false);

                initBtnEvent();
            }
        }

        /// <summary>
        /// For a report with game_id 0, Next opens the team result only while VMConfig.GuideTime is
        /// set, and clears that flag so any later wiring sends the guide-end command instead;
        /// m_iCDTime on Next's click handler is set to 2.
        /// </summary>
        void initBtnEvent()
        {
            if (mReward != null && mReward.game_id == 0)            //新手引导通关翻牌界面
            {
                UGUIClickHandler.Get(mBtnNext).RemoveAllHandler();
                if (VMConfig.GuideTime)
                {
                    UGUIClickHandler.Get(mBtnNext).onPointerClick += OnClickNext;
                    VMConfig.GuideTime = false;
                }
                else
                {
                    UGUIClickHandler.Get(mBtnNext).onPointerClick += OnContinuClickInGuid;
                }
                UGUIClickHandler.Get(mBtnNext).m_iCDTime = 2;
                UGUIClickHandler.Get(mBtnShare).RemoveAllHandler();
                UGUIClickHandler.Get(mBtnShare).onPointerClick += OnBtnShare;
            }
            else
            {
                // In the normal flow handlers are also cleared first, so a repeat call does not
                // stack clicks.
                UGUIClickHandler.Get(mBtnNext).RemoveAllHandler();
                UGUIClickHandler.Get(mBtnNext).onPointerClick += OnClickNext;
                UGUIClickHandler.Get(mBtnShare).RemoveAllHandler();
                UGUIClickHandler.Get(mBtnShare).onPointerClick += OnBtnShare;
            }
        }

        /// <summary>
        /// Removes every subscription the panel made, each guarded against a cleared reference,
        /// plus both timer handlers; Dispose calls it.
        /// </summary>
        private void RemoveEvents()
        {
            PanelEvents.notifier.Remove(E_GameEvent.ON_BATTLEOVERLOAD_END, OnBattleOverLoadEnd);
            if (mBtnNext != null)
            {
                UGUIClickHandler.Get(mBtnNext).RemoveAllHandler();
            }
            if (mBtnShare != null)
            {
                UGUIClickHandler.Get(mBtnShare).RemoveAllHandler();
            }
            if (mBtnTips != null)
            {
                UGUIUpDownHandler.Get(mBtnTips).RemoveAllHandler();
            }
            SetUpdateHandlerUpdateGlodRewardText(false);
            SetUpdateHandlerAddSliderValue(false);
        }

        bool mDisposed;

        /// <summary>
        /// Runs once, and later calls return at once. Subscriptions are removed before the
        /// references are released, since RemoveEvents needs the button objects.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            base.Dispose();
            RemoveEvents();
            mInfo = mInfo.TryDispose();
            resultLogic = resultLogic.TryDispose();
            mDetailItemList = mDetailItemList.TryDispose();
            mDetailItem = mDetailItem.TryDispose();
            mBtnNext = mBtnNext.TryDispose();
            mBtnShare = mBtnShare.TryDispose();
            mRankResultImg = mRankResultImg.TryDispose();
            mVictoryStr = mVictoryStr.TryDispose();
            mDefeatStr = mDefeatStr.TryDispose();
            mDrawStr = mDrawStr.TryDispose();
            mMapName = mMapName.TryDispose();
            mRankTimeText = mRankTimeText.TryDispose();
            mRankTime = mRankTime.TryDispose();
            mGoldImg = mGoldImg.TryDispose();
            mGoldRewardText = mGoldRewardText.TryDispose();
            mAddGoldNum = mAddGoldNum.TryDispose();
            mWeekGoldNum = mWeekGoldNum.TryDispose();
            mWeekGoldText = mWeekGoldText.TryDispose();
            mExpText = mExpText.TryDispose();
            mAddExpNum = mAddExpNum.TryDispose();
            mWeekExp = mWeekExp.TryDispose();
            mNowLev = mNowLev.TryDispose();
            mNextLev = mNextLev.TryDispose();
            mLevelProcess = mLevelProcess.TryDispose();
            mNowExp = mNowExp.TryDispose();
            mDoubleGoldNum = mDoubleGoldNum.TryDispose();
            mBtnTips = mBtnTips.TryDispose();
            mBtnTipsPanel = mBtnTipsPanel.TryDispose();
            GoldLimitText = GoldLimitText.TryDispose();
            ExpLimitText = ExpLimitText.TryDispose();
            addGoldText = addGoldText.TryDispose();
            addExpText = addExpText.TryDispose();
        }
    }
}
