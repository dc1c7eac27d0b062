/*
 * Drives the ranked competitive screen. Init finds its widgets once and InitEvent wires the
 * buttons. Each OnShow reloads the player's rank info and redraws the division badge, brave score
 * bars, star ring, season name, reward lists and best hero, then asks the server for unclaimed
 * weekly or season rewards. Star and level changes are animated after a timer delay by comparing
 * the new values with static values kept from the previous showing. The rank list and season
 * history sub-views get this panel as owner and are closed through HideRankView and
 * HideSeasonRecordView.
 */
namespace DRALEBEX
{
    using proto;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class PanelCompetitiveView : BasePanel
    {
        private Text mTopViewTitle;
        private GameObject mBtnHelp;
        private GameObject mDivitaionData;
        /// <summary>
        /// These three are read from the singletons once, when the panel object is built, and then
        /// reused for the panel's lifetime.
        /// </summary>
        private UIGlobalFunction mUIglobalFunction = UIGlobalFunction.Instance;
        private DataCompetitive mDataCompetitive = SimpleSingleton<DataManager>.Instance.CompetitiveData;
        private DataPlayerInfo mPlayerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
        private GameObject mBtnStart1V1;
        private GameObject mBtnStart3V3;
        private GameObject mBtnRank;
        private GameObject mBtnBraveScoreHelp;
        private GameObject mBtnGameOn;
        private Text mDivitionName;
        private Image mDivitionIcon;
        private Text mDivitionStage;
        private GameObject mDivitionStageBg;
        private Text mNote;
        private Image mSliderBraveLeft;
        private Image mSliderBraveRight;
        private Text mBraveScore;
        private Text mBraveNote;
        private XList<GameObject> mListSeasonRewards = new XList<GameObject>();
        private MultplyItem mMultStar;
        private GameObject mStarItem;
        private Text mStarCount;
        private GameObject mStarIcon;
        /// <summary>
        /// Angle in radians between neighbouring stars on the arc laid out in SetStarState; sine
        /// and cosine of multiples of it give each star's position.
        /// </summary>
        private const float STAR_DETAL_RADIAN = 0.40142572f;
        /// <summary>
        /// Star count of the current rank level, copied from mRankData.star_count in
        /// UpdatePlayerDivitionInfo. Zero switches the star display to the single-star-with-counter
        /// form.
        /// </summary>
        private int mCurLevelTotalStarCount;
        /// <summary>
        /// These are static, so they outlast a single panel object. They hold the rank level and
        /// star count seen at the last star refresh, and the next refresh compares against them to
        /// choose add or remove animations.
        /// </summary>
        private static int mCurRankLevel;
        /// <summary>
        /// -1 means no star state has been recorded yet, so the first refresh draws stars without
        /// any change effect.
        /// </summary>
        private static int mCurStarCount = -1;
        /// <summary>
        /// Set by ShowStar when the star count changed since the last refresh. SetStarState then
        /// animates stars one by one instead of setting them directly.
        /// </summary>
        private static bool mNeedShowStarEffect;
        /// <summary>
        /// Filled only by SetStarState while effects are being shown. Used later to stop or remove
        /// star effects and to reset stars to NORMAL after a level-up.
        /// </summary>
        private List<BtnStateController> mListStarsStateController = new List<BtnStateController>();
        /// <summary>
        /// Timeout handles from staggered star animations. AddStarTimeout keeps each handle once,
        /// and OnHide empties the list.
        /// </summary>
        private List<TimeoutInfo> mTimeOutInfo = new List<TimeoutInfo>();
        private Func<float, bool> mUpdateBuffCdHandler;
        private Text mSeasonName;
        private Text mSeasonTime;
        private Text mSeasonNameNote;
        private TextGradient mSeasonNameTextGradient;
        private Shadow mSeasonNameTextShadow;
        private MultplyItem mMultRankRewardsSeason;
        private TBL.X_RankSeasonReward.Data.Values mGameSeasonData;
        private MultplyItem mMultRankRewardsWeek;
        private PanelCompetitiveSeasonRecord mSeasonRecord;
        private GameObject mBtnHistory;
        private MultplyItem mMultHeros;
        /// <summary>
        /// Holds at most one entry, built by GeyTheMostPowerfulHeroes and read by
        /// SetHistoryHeroItem by index.
        /// </summary>
        private List<PbGameHeroStat> mMostPowerfullHeros = new List<PbGameHeroStat>();
        private PanelCompetitiveRankView mRankView;
        /// <summary>
        /// Table row for the player's current rank level, set in Update. Its stay and star scores,
        /// icon, name, star count and weekly rewards drive most of the left and centre widgets.
        /// </summary>
        public TBL.X_Rank.Data.Values mRankData;
        public PbRoleRankInfo RankInfo;
        /// <summary>
        /// MinValue makes the elapsed time huge, so the first NeedToReqRankData call passes the 60
        /// second throttle unless maintenance blocks it.
        /// </summary>
        public DateTime mReqRankDataDetalTime = DateTime.MinValue;
        private PanelCompetitiveLevelUp mPanelCompetitiveLevelUpNoter;
        private eUIEffectType mDivitionIconEffectType;
        private bool mIsSeasonHistroyViewOpening;
        private bool mIsRankViewOpening;
        private bool mAddedEvents;
        /// <summary>
        /// Non-null while a delayed star refresh is scheduled. ShowStarForCurDivitionDelay uses it
        /// both as the timer callback and as the "already pending" marker.
        /// </summary>
        private Action<TimeoutInfo> mShowStarForCurDivition;

        /// <summary>
        /// Sets the panel as content-type with its prefab path. It also attaches a top bar panel
        /// whose help ids match those used by ShowCompetitivHelpView and whose second id matches
        /// GetPanelID.
        /// </summary>
        public PanelCompetitiveView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_COMPETITIVE);
            AffiliatedPanelParam topPanel = new AffiliatedPanelParam();
            topPanel.ModelId = 59;
            topPanel.PanelName = "PanelTopView";
            OpenTopViewParam topParam = UIPanelManager.GetTopViewParam(704, 26, 93002, 93502, null);
            topParam.parentPanel = this;
            // Sibling index passed through to the top bar so it is layered at that position under
            // this panel.
            topParam.localUISibling = 4;
            topPanel.Params = topParam;
            AddAffiliatedPanel(topPanel);
        }

        /// <summary>
        /// Click handler for the help button. It always returns true after opening the fixed help
        /// text pair.
        /// </summary>
        private bool ShowCompetitivHelpView(GameObject obj, PointerEventData data)
        {
            return ShowHelpView(93002, 93502);
        }

        /// <summary>
        /// Builds the brave score help popup the same way ShowHelpView does, but with its own fixed
        /// content and title ids.
        /// </summary>
        private bool ShowBraveHelpInfo(GameObject obj, PointerEventData data)
        {
            string content = ExtensionMethods.GetStringById(63091);
            string title = ExtensionMethods.GetStringById(63022);
            content = mUIglobalFunction.AddLineBreaks(content);
            UIPanelManager.ShowTipsWithScrollText(new object[] { content, title });
            return true;
        }

        /// <summary>
        /// Looks up both strings by id, inserts line breaks into the content, and opens a scrolling
        /// tip with content first and title second. It always reports the click as handled.
        /// </summary>
        public bool ShowHelpView(int contentId, int titleId)
        {
            string content = ExtensionMethods.GetStringById(contentId);
            string title = ExtensionMethods.GetStringById(titleId);
            content = mUIglobalFunction.AddLineBreaks(content);
            UIPanelManager.ShowTipsWithScrollText(new object[] { content, title });
            return true;
        }

        /// <summary>
        /// During a guide, the click is swallowed and returns true without matching. While already
        /// matching, a tip is shown and false is returned. Otherwise the logic object is set to
        /// mode 1 before the match request is sent, so the request goes out with that mode already
        /// stored.
        /// </summary>
        private bool StartBattle1V1(GameObject obj, PointerEventData data)
        {
            if (SimpleSingleton<GuideManager>.Instance.IsDoingGuide())
            {
                return true;
            }
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInMatching)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(139));
                return false;
            }
            (mLogic as PanelCompetitiveLogic).SetGameModeData(1);
            SimpleSingleton<GlobalFunction>.Instance.SendMatchReq(0u, false);
            return true;
        }

        /// <summary>
        /// Same guide and matching checks as StartBattle1V1. Mode 3 does not send a match request
        /// here; it stores the mode and dispatches the command that opens the group panel.
        /// </summary>
        private bool StartBattle3V3(GameObject obj, PointerEventData data)
        {
            if (SimpleSingleton<GuideManager>.Instance.IsDoingGuide())
            {
                return true;
            }
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInMatching)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(139));
                return false;
            }
            (mLogic as PanelCompetitiveLogic).SetGameModeData(3);
            PanelEvents.notifier.DispatchCmd("PANEL_CREATE_GROUNP_OPEN", null);
            return true;
        }

        /// <summary>
        /// Sends the tournament list request and returns at once; any screen change is left to the
        /// handler of the paired response command.
        /// </summary>
        private bool StartGameOn(GameObject obj, PointerEventData data)
        {
            MainGetGameonTournamentListReq req = new MainGetGameonTournamentListReq();
            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.GET_GAMEON_LIST_REQ, E_NetZoneCmd.GET_GAMEON_LIST_RSP, req);
            return true;
        }

        /// <summary>
        /// Marks the history view open and stops the division icon effect while it is shown. It
        /// does nothing if the sub-view was already released.
        /// </summary>
        private bool ShowSeasonDetailInfo(GameObject obj, PointerEventData data)
        {
            if (mSeasonRecord != null)
            {
                mIsSeasonHistroyViewOpening = true;
                mSeasonRecord.ShowSeasonRecord();
                StopEffect();
            }
            return true;
        }

        /// <summary>
        /// Mirrors ShowSeasonDetailInfo for the rank list sub-view: it sets the open flag, shows
        /// the view and stops the icon effect.
        /// </summary>
        private bool ShowRank(GameObject obj, PointerEventData data)
        {
            if (mRankView != null)
            {
                mIsRankViewOpening = true;
                mRankView.ShowRankView();
                StopEffect();
            }
            return true;
        }

        /// <summary>
        /// Called by the rank view to close itself. It clears the flag that ShowRank set; mRankView
        /// must still exist, as there is no null check here.
        /// </summary>
        public void HideRankView()
        {
            mIsRankViewOpening = false;
            mRankView.CloseRankView();
        }

        /// <summary>
        /// Counterpart of HideRankView for the season history view. It clears
        /// mIsSeasonHistroyViewOpening and closes the view without a null check.
        /// </summary>
        public void HideSeasonRecordView()
        {
            mIsSeasonHistroyViewOpening = false;
            mSeasonRecord.CloseSeasonRecordView();
        }

        /// <summary>
        /// Lookups must run before InitComponentText and InitAnimation, because those read mNote,
        /// mBtnGameOn and mBtnStart1V1 found here. The sub-views and level-up noter are created
        /// here with this panel as owner.
        /// </summary>
        public override void Init()
        {
            mDivitaionData = FindChildObj("LeftZone");
            // On the notch-screen device flag, both horizontal edges of the left zone are pulled
            // in. With an offset of 44, offsetMin.x grows by 44 and offsetMax.x shrinks by 44, so
            // the zone narrows by 88 in total.
            if (GameConfig.IsIphonex)
            {
                RectTransform rect = mDivitaionData.transform as RectTransform;
                rect.offsetMax = new Vector2(rect.offsetMax.x - GameConfig.IphonexOffsetX, rect.offsetMax.y);
                rect.offsetMin = new Vector2(rect.offsetMin.x + GameConfig.IphonexOffsetX, rect.offsetMin.y);
            }
            mBtnHelp = FindChildObj("DivitionData/BtnHelp");
            mDivitionName = this.GetChildUIScript<Text>("DivitionData/DivitionIcon/DivitionName");
            mDivitionIcon = this.GetChildUIScript<Image>("DivitionData/DivitionIcon/DivitionIcon");
            mBtnStart1V1 = FindChildObj("DivitionData/BtnStart1V1");
            mBtnStart3V3 = FindChildObj("DivitionData/BtnStart3V3");
            mBtnGameOn = FindChildObj("DivitionData/BtnGameOn");
            mDivitionStageBg = FindChildObj("DivitionData/DivitionIcon/StageBg");
            mDivitionStage = this.GetChildUIScript<Text>("DivitionData/DivitionIcon/DivitionStage");
            mNote = this.GetChildUIScript<Text>("DivitionData/Note/Note");
            mSliderBraveLeft = this.GetChildUIScript<Image>("LeftZone/SeasonData/SeasonInfo/SliderBrave/Fill");
            mSliderBraveRight = this.GetChildUIScript<Image>("LeftZone/SeasonData/SeasonInfo/SliderBrave/Fill2");
            mBraveScore = this.GetChildUIScript<Text>("LeftZone/SeasonData/SeasonInfo/SliderBrave/ProcessNote");
            mBraveNote = this.GetChildUIScript<Text>("LeftZone/SeasonData/SeasonInfo/SliderBrave/Note2");
            mBtnBraveScoreHelp = FindChildObj("LeftZone/SeasonData/SeasonInfo/SliderBrave/BtnBrave");
            mStarIcon = FindChildObj("LeftZone/SeasonData/SeasonInfo/SliderBrave/Star");
            // Container that repeats the Star child once per star in the ring. mStarItem, on the
            // next lines, is the separate single star used for levels with zero stars.
            mMultStar = this.GetChildUIScript<MultplyItem>("DivitionData/DivitionIcon/StarZone");
            mStarItem = FindChildObj("DivitionData/DivitionIcon/StarZone/Star");
            mStarCount = this.GetChildUIScript<Text>("DivitionData/DivitionIcon/StarZone/StarCount");
            mBtnHistory = FindChildObj("LeftZone/History/TitleBg");
            mMultHeros = this.GetChildUIScript<MultplyItem>("LeftZone/History/TheMostPowerfulHeros");
            mSeasonRecord = new PanelCompetitiveSeasonRecord(this);
            mSeasonName = this.GetChildUIScript<Text>("LeftZone/SeasonData/SeasonInfo/SeasoName");
            mSeasonTime = this.GetChildUIScript<Text>("LeftZone/SeasonData/SeasonInfo/SeasoTime");
            mSeasonNameNote = this.GetChildUIScript<Text>("LeftZone/SeasonData/SeasonInfo/SeasoNameNote");
            mSeasonNameTextGradient = this.GetChildUIScript<TextGradient>("LeftZone/SeasonData/SeasonInfo/SeasoName");
            mSeasonNameTextShadow = this.GetChildUIScript<Shadow>("LeftZone/SeasonData/SeasonInfo/SeasoName");
            mBtnRank = FindChildObj("DivitionData/BtnRank");
            mRankView = new PanelCompetitiveRankView(this);
            mMultRankRewardsSeason = this.GetChildUIScript<MultplyItem>("LeftZone/SeasonData/Rewards/SeasonRewards/RewardZone/Container");
            mMultRankRewardsWeek = this.GetChildUIScript<MultplyItem>("LeftZone/SeasonData/Rewards/WeekRewards/RewardZone/Container");
            mPanelCompetitiveLevelUpNoter = new PanelCompetitiveLevelUp(this);
            GameObject levelUpObj = FindChildObj("LevelUp");
            // The level-up noter needs its root object before any ShowSettlementRewardNote call
            // can display it.
            mPanelCompetitiveLevelUpNoter.Init(levelUpObj);
            InitComponentText();
            InitAnimation();
        }

        /// <summary>
        /// Registers three show animations with the shared animator; OnShow plays them and OnHide
        /// stops them.
        /// </summary>
        private void InitAnimation()
        {
            UIPanelAnimationPrama leftZoneAnim = new UIPanelAnimationPrama();
            leftZoneAnim.Obj = FindChildObj("LeftZone").transform;
            leftZoneAnim.TRANSPOSITION = true;
            // The left zone slides from 970 units left to its rest position while fading from 0 to
            // 1 over 0.5 seconds.
            leftZoneAnim.TransStartPos = 970f * Vector3.left;
            leftZoneAnim.TransEndPos = Vector3.zero;
            leftZoneAnim.TransCostTime = 0.5f;
            leftZoneAnim.ALPHA = true;
            leftZoneAnim.StartAlpha = 0f;
            leftZoneAnim.EndAlpha = 1f;
            leftZoneAnim.AlphaCostTime = 0.5f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, leftZoneAnim);

            UIPanelAnimationPrama divitionIconAnim = new UIPanelAnimationPrama();
            divitionIconAnim.Obj = FindChildObj("DivitionData/DivitionIcon").transform;
            divitionIconAnim.TRANSPOSITION = true;
            // The division icon enters from 780 units right and ends 40 units below its origin,
            // not at zero, with the same 0.5 second fade.
            divitionIconAnim.TransStartPos = 780f * Vector3.right;
            divitionIconAnim.TransEndPos = -40f * Vector3.up;
            divitionIconAnim.TransCostTime = 0.5f;
            divitionIconAnim.ALPHA = true;
            divitionIconAnim.StartAlpha = 0f;
            divitionIconAnim.EndAlpha = 1f;
            divitionIconAnim.AlphaCostTime = 0.5f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, divitionIconAnim);

            // The 1v1 button only fades in; it has no position track.
            UIPanelAnimationPrama startBtnAnim = new UIPanelAnimationPrama();
            startBtnAnim.Obj = mBtnStart1V1.transform;
            startBtnAnim.ALPHA = true;
            startBtnAnim.StartAlpha = 0f;
            startBtnAnim.EndAlpha = 1f;
            startBtnAnim.AlphaCostTime = 0.5f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, startBtnAnim);
        }

        /// <summary>
        /// Sets the static labels. The lambdas given to AddLansChangeListenerAndInvoke rebuild
        /// their text from string ids, so these labels are produced by callbacks rather than
        /// written once like the history title.
        /// </summary>
        private void InitComponentText()
        {
            Text label = this.GetChildUIScript<Text>("DivitionData/BtnStart1V1/Text");
            ExtensionMethods.AddLansChangeListenerAndInvoke(label, text => ExtensionMethods.SetTextByUpperChar(text, 15004, false));
            label = this.GetChildUIScript<Text>("DivitionData/BtnStart3V3/Text");
            ExtensionMethods.AddLansChangeListenerAndInvoke(label, text => ExtensionMethods.SetTextByUpperChar(text, 15005, false));
            label = this.GetChildUIScript<Text>("DivitionData/BtnGameOn/Text");
            ExtensionMethods.SetTextById(label, 15008);
            // With the platform flag off, the game-on button stays hidden, although InitEvent
            // still attaches its click handler.
            if (!GameConfig.isOpenGameOnPlat)
            {
                ExtensionMethods.SetActive2(mBtnGameOn, false);
            }

            Text seasonNameNote = this.GetChildUIScript<Text>("LeftZone/SeasonData/SeasonInfo/SeasoNameNote");
            ExtensionMethods.AddLansChangeListenerAndInvoke(seasonNameNote, text => ExtensionMethods.SetTextById(seasonNameNote, 63075));

            Text braveTitle = this.GetChildUIScript<Text>("LeftZone/SeasonData/SeasonInfo/SliderBrave/Title/Note");
            ExtensionMethods.AddLansChangeListenerAndInvoke(braveTitle, text => ExtensionMethods.SetText(text, ExtensionMethods.GetStringById(63022)));

            ExtensionMethods.SetTextByUpperChar(this.GetChildUIScript<Text>("LeftZone/History/Title"), 30106, false);

            Text seasonRewardsTitle = this.GetChildUIScript<Text>("LeftZone/SeasonData/Rewards/SeasonRewards/Title/Note");
            ExtensionMethods.AddLansChangeListenerAndInvoke(seasonRewardsTitle, text =>
            {
                ExtensionMethods.SetText(text, ExtensionMethods.GetStringById(63111));
                // After the text is set, the width is set to preferredWidth so the title
                // background follows the text length; the reward and week titles both need this.
                text.rectTransform.sizeDelta = new Vector2(text.preferredWidth, text.rectTransform.sizeDelta.y);
            });

            Text weekRewardsTitle = this.GetChildUIScript<Text>("LeftZone/SeasonData/Rewards/WeekRewards/Title/Note");
            ExtensionMethods.AddLansChangeListenerAndInvoke(weekRewardsTitle, text =>
            {
                ExtensionMethods.SetText(text, ExtensionMethods.GetStringById(63124));
                text.rectTransform.sizeDelta = new Vector2(text.preferredWidth, text.rectTransform.sizeDelta.y);
            });

            ExtensionMethods.SetTextById(mNote, 15007);
        }

        /// <summary>
        /// The mAddedEvents guard makes repeated calls attach each click handler only once.
        /// RemoveEvents clears the guard so the handlers can be attached again.
        /// </summary>
        public override void InitEvent()
        {
            if (mAddedEvents)
            {
                return;
            }
            mAddedEvents = true;
            UGUIClickHandler.Get(mBtnHistory).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(ShowSeasonDetailInfo);
            UGUIClickHandler.Get(mBtnRank).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(ShowRank);
            UGUIClickHandler.Get(mBtnHelp).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(ShowCompetitivHelpView);
            UGUIClickHandler.Get(mBtnBraveScoreHelp).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(ShowBraveHelpInfo);
            UGUIClickHandler.Get(mBtnStart1V1).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(StartBattle1V1);
            UGUIClickHandler.Get(mBtnStart3V3).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(StartBattle3V3);
            UGUIClickHandler.Get(mBtnGameOn).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(StartGameOn);
        }

        public override void OnBack()
        {
        }

        /// <summary>
        /// Detaches some click handlers, disposes every recorded star controller, then drops
        /// references. The sub-views are disposed only if they still exist, which guards against a
        /// later Dispose having run first.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(mBtnStart1V1).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnHistory).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnRank).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnBraveScoreHelp).RemoveAllHandler(true);
            for (int i = 0; i < mListStarsStateController.Count; i++)
            {
                BtnStateController controller = mListStarsStateController[i];
                if (null != controller)
                {
                    controller.Dispose();
                }
            }
            // After this the list is null. Later OnHide or star refresh code that reads it would
            // throw, so nothing should touch the stars once this has run.
            mListStarsStateController = null;
            mBtnRank = null;
            mDivitionName = null;
            mDivitionIcon = null;
            mBtnStart1V1 = null;
            mBtnHistory = null;
            mMultRankRewardsSeason = null;
            if (mSeasonRecord != null)
            {
                mSeasonRecord.Dispose();
                mSeasonRecord = null;
            }
            if (mRankView != null)
            {
                mRankView.Dispose();
                mRankView = null;
            }
            mGameSeasonData = null;
            mRankData = null;
            RankInfo = null;
        }

        /// <summary>
        /// Stops the show animation, then resets both sub-view open flags. It cancels a pending
        /// star refresh and stops the icon and per-star effects, then empties the timeout list.
        /// </summary>
        public override void OnHide()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.StopAnimation(this);
            if (mSeasonRecord != null)
            {
                mSeasonRecord.OnHide();
            }
            mIsSeasonHistroyViewOpening = false;
            mIsRankViewOpening = false;
            // Cancels the delayed ShowStarForCurDivition, if one is scheduled, so it cannot fire
            // on a hidden panel. It also clears the marker so the next ShowStar can schedule
            // again.
            ShowStarForCurDivitionDelay(false, 0f);
            StopEffect();
            if (mPanelCompetitiveLevelUpNoter != null)
            {
                mPanelCompetitiveLevelUpNoter.OnHide();
            }
            for (int i = 0, count = mListStarsStateController.Count; i < count; i++)
            {
                Transform starTrans = mListStarsStateController[i].transform;
                SimpleSingleton<UIEffectManager>.Instance.StopEffect(starTrans);
            }
            mTimeOutInfo.Clear();
        }

        /// <summary>
        /// Undoes InitEvent and clears mAddedEvents so a later InitEvent attaches the handlers
        /// again. It returns at once if InitEvent never ran or this already ran.
        /// </summary>
        private void RemoveEvents()
        {
            if (!mAddedEvents)
            {
                return;
            }
            mAddedEvents = false;
            UGUIClickHandler.Get(mBtnStart1V1).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnHelp).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnHistory).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnRank).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnStart3V3).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnGameOn).RemoveAllHandler(true);
        }

        private void ShowEffect()
        {
        }

        private void StopEffect()
        {
            SimpleSingleton<UIEffectManager>.Instance.StopEffect(mDivitionIcon.transform);
        }

        /// <summary>
        /// Plays the registered animations, then Update rebuilds all data-driven widgets from the
        /// player's rank info. ReqRankAwards runs last, so it reads the RankInfo that Update just
        /// stored.
        /// </summary>
        public override void OnShow()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.Play(this);
            Update();
            ReqRankAwards();
        }

        /// <summary>
        /// The title is looked up on first use and cached. This defers the lookup until this method
        /// is first called rather than doing it in Init.
        /// </summary>
        public void UpdateTopView(int titleId)
        {
            if (null == mTopViewTitle)
            {
                mTopViewTitle = this.GetChildUIScript<Text>("PanelTopView/Top/Title");
            }
            ExtensionMethods.SetTextByUpperChar(mTopViewTitle, titleId, false);
        }

        /// <summary>
        /// Looks up the current season in the season table. A found season fills the reward lists
        /// and shows its name and end text. A missing season switches to the fallback title layout
        /// with no rewards refreshed.
        /// </summary>
        private void SetRankSeasonData()
        {
            int seasonId = SimpleSingleton<DataManager>.Instance.GlobalData.CurGameSeasonId;
            TBL.X_RankSeason.Data.Values season;
            if (TBL.X_RankSeason.Data.map.TryGetValue(seasonId, out season))
            {
                SetSeasonRewards();
                SetSeaonDescNote(true, season);
            }
            else
            {
                SetSeaonDescNote(false, null);
            }
        }

        /// <summary>
        /// data must be non-null when isShowSeasonName is true; it is only null on the fallback
        /// path, which never reads it.
        /// </summary>
        private void SetSeaonDescNote(bool isShowSeasonName, TBL.X_RankSeason.Data.Values data = null)
        {
            if (isShowSeasonName)
            {
                string seasonName = ExtensionMethods.GetStringById(data.Name);
                int nameLength = seasonName.Length;
                mSeasonName.resizeTextForBestFit = false;
                // Best fit is turned off, so the size is chosen here. A localized name of 3 or
                // more characters gets size 50, and one of 2 or fewer gets 120.
                mSeasonName.fontSize = nameLength > 2 ? 50 : 120;
                ExtensionMethods.SetTextById(mSeasonName, data.Name);
                ExtensionMethods.SetColor(mSeasonName, 0x9EF0F0FFu);
                mSeasonName.fontStyle = FontStyle.Italic;
                mSeasonNameTextGradient.enabled = true;
                mSeasonNameTextShadow.enabled = true;
                string endTime = data.end_time_dt;
                endTime = endTime.Trim();
                // Keeps the first 10 characters of the trimmed end time. Substring throws if the
                // table value is shorter than 10 characters after trimming.
                endTime = endTime.Substring(0, 10);
                ExtensionMethods.SetActive2(mSeasonTime.gameObject, true);
                ExtensionMethods.SetActive2(mSeasonNameNote.gameObject, true);
                // endTime is captured by the lambda, so a later language change rebuilds the line
                // from the same end text below the localized prefix.
                ExtensionMethods.AddLansChangeListenerAndInvoke(mSeasonTime, text => ExtensionMethods.SetText(text, ExtensionMethods.GetStringById(63077) + "\n" + endTime));
            }
            else
            {
                ExtensionMethods.SetActive2(mSeasonTime.gameObject, false);
                ExtensionMethods.SetActive2(mSeasonNameNote.gameObject, false);
                // The fallback path turns best fit back on and disables gradient and shadow,
                // undoing what the season path set, because the same Text is reused between
                // showings.
                mSeasonName.resizeTextForBestFit = true;
                ExtensionMethods.SetColor(mSeasonName, 0x9EF0F0FFu);
                ExtensionMethods.SetTextById(mSeasonName, 63027);
                mSeasonName.fontStyle = FontStyle.Normal;
                mSeasonNameTextGradient.enabled = false;
                mSeasonNameTextShadow.enabled = false;
            }
        }

        /// <summary>
        /// Does nothing without RankInfo. The season list comes from GetRankRewards for the
        /// player's level, and the week list from mRankData. Each list is built only when both its
        /// container and its data row exist, with one slot per reward id.
        /// </summary>
        private void SetSeasonRewards()
        {
            if (RankInfo == null)
            {
                return;
            }
            int rankLevel = RankInfo.level;
            mGameSeasonData = GetRankRewards(rankLevel);
            if (null != mMultRankRewardsSeason && mGameSeasonData != null)
            {
                mMultRankRewardsSeason.SetAndExeOnInit(mGameSeasonData.reward_id.Length, new UnityAction<Transform, int>(SetSeasonRewardItems));
            }
            if (null != mMultRankRewardsWeek && mRankData != null)
            {
                mMultRankRewardsWeek.SetAndExeOnInit(mRankData.week_reward_id.Length, new UnityAction<Transform, int>(SetWeekRewardItems));
            }
        }

        /// <summary>
        /// Reads RankInfo.score without a null check; it relies on Update having set RankInfo
        /// before mRankData. It returns early if the player's level has no rank row.
        /// </summary>
        public void UpdatePlayerDivitionInfo()
        {
            if (mRankData == null)
            {
                return;
            }
            mDivitionIcon.sprite = mUIglobalFunction.GetDivitionIcon(mRankData.icon);
            mDivitionIcon.SetNativeSize();
            ExtensionMethods.SetTextById(mDivitionName, mRankData.name_id);
            float curScore = RankInfo.score;
            string note = ExtensionMethods.GetStringById(63020, new string[] { curScore.ToString(), mRankData.score_for_star.ToString() });
            ExtensionMethods.SetText(mBraveScore, note);
            // On each invocation, the note is rebuilt from curScore and mRankData as captured now.
            // If the score meets score_for_stay, a fixed line is shown. Otherwise the missing
            // amount is shown, e.g. stay 40 and score 25 gives 15. The star requirement line comes
            // first, two line breaks above it.
            ExtensionMethods.AddLansChangeListenerAndInvoke(mBraveNote, text =>
            {
                bool canStay = curScore >= mRankData.score_for_stay;
                note = canStay
                    ? ExtensionMethods.GetStringById(63076)
                    : ExtensionMethods.GetStringById(63019, new string[] { (mRankData.score_for_stay - curScore).ToString() });
                note = "<color=#7CF5F6FF>" + note + "</color>";
                note = ExtensionMethods.GetStringById(63021, new string[] { mRankData.score_for_star.ToString() }) + "\n\n" + note;
                ExtensionMethods.SetText(text, note);
            });
            // The bar is two halves. Example with score_for_star 100 and score 25: halfScore is
            // 50. Left gets 0.83×0.5+0.17 = 0.585. Right gets 0.83×(−0.5), which Image.fillAmount
            // clamps to 0. With score 75, left clamps to 1 and right is 0.415.
            float halfScore = mRankData.score_for_star / 2f;
            mSliderBraveLeft.fillAmount = GetLeftSliderFillAmount(curScore / halfScore);
            mSliderBraveRight.fillAmount = GetRightSliderFillAmount((curScore - halfScore) / halfScore);
            mCurLevelTotalStarCount = mRankData.star_count;
            // mCurLevelTotalStarCount must be set before ShowStar, because the delayed refresh
            // reads it to choose the single-star or ring layout.
            ShowStar();
            // A rank level with no stars is treated as the top tier, which hides the stage number
            // and its background.
            bool isGrandMaster = mCurLevelTotalStarCount == 0;
            SetPlayerDivition(mRankData, isGrandMaster, mDivitionStageBg, mDivitionStage);
        }

        /// <summary>
        /// Public, so other views can draw a stage badge with their own widgets. The stage text
        /// colour depends on dan: values 2, 4 and 5 share one colour, 1 has another, and every
        /// other value gets a third. The text comes from Arabic2LatinNumbers applied to
        /// rankData.level.
        /// </summary>
        public void SetPlayerDivition(TBL.X_Rank.Data.Values rankData, bool isGrandMaster, GameObject StageBg, Text StageText)
        {
            int rankCount = TBL.X_Rank.Data.list.Count;
            if (isGrandMaster)
            {
                ExtensionMethods.SetActive2(StageText.gameObject, false);
                ExtensionMethods.SetActive2(StageBg.gameObject, false);
            }
            else
            {
                ExtensionMethods.SetActive2(StageText.gameObject, true);
                ExtensionMethods.SetActive2(StageBg.gameObject, true);
                uint color;
                int dan = rankData.dan;
                if (dan == 2 || dan == 4 || dan == 5)
                {
                    color = 0x72D6FFFFu;
                }
                else if (dan == 1)
                {
                    color = 0xAE8300FFu;
                }
                else
                {
                    color = 0xFFC000FFu;
                }
                ExtensionMethods.SetColor(StageText, color);
                string stage = UIGlobalFunction.Instance.Arabic2LatinNumbers(rankData.level);
                ExtensionMethods.SetText(StageText, stage);
            }
        }

        /// <summary>
        /// Maps the first half's progress to 0.17–1.0. At 0 the left image is already 0.17 filled,
        /// and it reaches 1 at full progress.
        /// </summary>
        private float GetLeftSliderFillAmount(float value)
        {
            return ((0.83f * value) + 0.17f);
        }

        /// <summary>
        /// Second half mapping with no base offset. Negative input while the score is below half
        /// gives a negative value, which fillAmount clamps to 0.
        /// </summary>
        private float GetRightSliderFillAmount(float value)
        {
            return (0.83f * value);
        }

        /// <summary>
        /// Plays the star icon effect and delays the refresh by 0.5 s only when a previous count
        /// exists and differs from the current one. Otherwise the refresh is scheduled with zero
        /// delay and no change animations.
        /// </summary>
        private void ShowStar()
        {
            mNeedShowStarEffect = false;
            float delay = 0f;
            if (mCurStarCount != -1 && mCurStarCount != RankInfo.star)
            {
                SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveStarIconEffect, mStarIcon.transform, 3f * Vector3.up, default(Vector3), default(Vector3), string.Empty, true, false, true);
                delay = 0.5f;
                mNeedShowStarEffect = true;
            }
            ShowStarForCurDivitionDelay(true, delay);
        }

        /// <summary>
        /// With add, a refresh is scheduled only if none is pending, so a second call before it
        /// fires does not stack timers. Without add, the pending one is removed and the marker
        /// cleared.
        /// </summary>
        private void ShowStarForCurDivitionDelay(bool add, float delay = 0)
        {
            if (add)
            {
                if (mShowStarForCurDivition == null)
                {
                    mShowStarForCurDivition = new Action<TimeoutInfo>(ShowStarForCurDivition);
                    GlobalLogic.gTimer.SetTimeout(mShowStarForCurDivition, delay);
                }
            }
            else if (mShowStarForCurDivition != null)
            {
                GlobalLogic.gTimer.RemoveTimeout(mShowStarForCurDivition);
                mShowStarForCurDivition = null;
            }
        }

        /// <summary>
        /// Zero-star levels clear the ring, remove leftover per-star effects and show one star with
        /// an "X n" counter when n is above 1. Other levels hide that single star and rebuild the
        /// ring through SetStarState. The previous level and star count are stored last, so the
        /// comparisons above and in SetStarState use the old values.
        /// </summary>
        private void ShowStarForCurDivition(TimeoutInfo f)
        {
            if (mCurLevelTotalStarCount == 0)
            {
                for (int i = 0, count = mListStarsStateController.Count; i < count; i++)
                {
                    Transform starTrans = mListStarsStateController[i].transform;
                    SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(starTrans, eUIEffectType.PanelCompetitiveAddStarEffect);
                    SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(starTrans, eUIEffectType.PanelCompetitiveDeleteStarEffect);
                }
                SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(mStarItem.transform, eUIEffectType.PanelCompetitiveAddStarEffect);
                SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(mStarItem.transform, eUIEffectType.PanelCompetitiveDeleteStarEffect);
                mMultStar.SetAndExeOnInit(0, null);
                ExtensionMethods.SetActive2(mStarCount.gameObject, RankInfo.star > 1);
                ExtensionMethods.SetActive2(mStarItem, RankInfo.star > 0);
                // With a counter shown, the star shifts to x −30 to make room for it; a lone star
                // sits at x 0.
                if (RankInfo.star > 1)
                {
                    ExtensionMethods.SetText(mStarCount, "X " + RankInfo.star);
                    ExtensionMethods.SetLocalPositionX(mStarItem.transform, -30f);
                }
                else
                {
                    ExtensionMethods.SetLocalPositionX(mStarItem.transform, 0f);
                }
                if (mCurStarCount != -1)
                {
                    // A level change counts as a gain even when the star count dropped, since the
                    // new level's stars are not comparable with the old ones.
                    if (mCurRankLevel != RankInfo.level || mCurStarCount < RankInfo.star)
                    {
                        SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveAddStarEffect, mStarItem.transform, default(Vector3), default(Vector3), default(Vector3), string.Empty, true, false, true);
                    }
                    else if (mCurStarCount > RankInfo.star)
                    {
                        SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveDeleteStarEffect, mStarItem.transform, default(Vector3), default(Vector3), default(Vector3), string.Empty, true, false, true);
                    }
                }
            }
            else
            {
                ExtensionMethods.SetActive2(mStarItem, false);
                ExtensionMethods.SetActive2(mStarCount.gameObject, false);
                // After a level-up, previously collected star controllers are reset to NORMAL so
                // stars lit at the old level do not carry over before the staggered fill-in.
                if (mCurRankLevel < RankInfo.level)
                {
                    for (int i = 0, count = mListStarsStateController.Count; i < count; i++)
                    {
                        mListStarsStateController[i].SetState(BtnStateController.E_BtnState.NORMAL);
                    }
                }
                if (null != mMultStar && mCurLevelTotalStarCount > 0)
                {
                    mMultStar.SetAndExeOnInit(mCurLevelTotalStarCount, new UnityAction<Transform, int>(SetStarState));
                }
            }
            mCurStarCount = RankInfo.star;
            mCurRankLevel = RankInfo.level;
            // Clears the pending marker now that the timer has fired, so the next ShowStar can
            // schedule a new refresh.
            ShowStarForCurDivitionDelay(false, 0f);
        }

        /// <summary>
        /// Example: with 2 stars, indices 0 and 1 are PRESSED and index 2 and up are NORMAL.
        /// </summary>
        private BtnStateController.E_BtnState GetStarState(int index)
        {
            return RankInfo.star > index ? BtnStateController.E_BtnState.PRESSED : BtnStateController.E_BtnState.NORMAL;
        }

        private void AddStarTimeout(TimeoutInfo info)
        {
            if (!mTimeOutInfo.Contains(info))
            {
                mTimeOutInfo.Add(info);
            }
        }

        /// <summary>
        /// Called once per ring slot. It sets the star's state, directly or after a staggered
        /// delay, then places it on an arc of radius 220 centred on the top.
        /// </summary>
        private void SetStarState(Transform trans, int index)
        {
            if (mRankData == null)
            {
                return;
            }
            BtnStateController statController = trans.GetComponent<BtnStateController>();
            if (mNeedShowStarEffect)
            {
                // Level went down: states are set at once, with no effect.
                if (mCurRankLevel > RankInfo.level)
                {
                    statController.SetState(GetStarState(index));
                }
                else if (mCurRankLevel == RankInfo.level)
                {
                    // Same level with a gain, e.g. from 1 to 3 stars. Index 0 falls through to a
                    // direct PRESSED. Index 1 lights after 0 s and index 2 after 0.3 s, so stars
                    // fill left to right.
                    if (index >= mCurStarCount && RankInfo.star > index)
                    {
                        AddStarTimeout(GlobalLogic.gTimer.SetTimeout(t =>
                        {
                            statController.SetState(BtnStateController.E_BtnState.PRESSED);
                            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveAddStarEffect, trans, default(Vector3), default(Vector3), default(Vector3), string.Empty, true, false, true);
                        }, (index - mCurStarCount) * 0.3f));
                    }
                    else if (RankInfo.star <= index && index < mCurStarCount)
                    {
                        AddStarTimeout(GlobalLogic.gTimer.SetTimeout(t =>
                        {
                            statController.SetState(BtnStateController.E_BtnState.NORMAL);
                            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveDeleteStarEffect, trans, default(Vector3), default(Vector3), default(Vector3), string.Empty, true, false, true);
                        }, (mCurStarCount - index - 1) * 0.3f));
                    }
                    else
                    {
                        statController.SetState(GetStarState(index));
                    }
                }
                else
                {
                    AddStarTimeout(GlobalLogic.gTimer.SetTimeout(t =>
                    {
                        statController.SetState(GetStarState(index));
                        if (RankInfo.star > index)
                        {
                            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveAddStarEffect, trans, default(Vector3), default(Vector3), default(Vector3), string.Empty, true, false, true);
                        }
                    }, index * 0.3f));
                }
                // Controllers are recorded so OnHide and later refreshes can stop or reset their
                // effects.
                if (!mListStarsStateController.Contains(statController))
                {
                    mListStarsStateController.Add(statController);
                }
            }
            else
            {
                statController.SetState(GetStarState(index));
            }
            // Stars are centred on the vertical axis. With 3 stars, startRadian is −1 step, so
            // indices 0, 1, 2 sit at −1, 0 and +1 steps. Index 1 lands at (0, 220), with the
            // others mirrored left and right.
            float startRadian = -(mCurLevelTotalStarCount - 1) * STAR_DETAL_RADIAN / 2f;
            float radian = startRadian + index * STAR_DETAL_RADIAN;
            float x = Mathf.Sin(radian) * 220f;
            float y = 220f * Mathf.Cos(radian);
            trans.localPosition = new Vector3(x, y, 0f);
        }

        /// <summary>
        /// Throttles rank requests. (elapsed &gt; 60 s and not under maintenance) or needToReq
        /// decides, so a forced call ignores both the throttle and maintenance. Any allowed call
        /// resets the timestamp. Example: a call 30 s after the last allowed one returns false
        /// unless forced.
        /// </summary>
        public bool NeedToReqRankData(bool needToReq = false)
        {
            var deltaTime = (DateTime.Now - mReqRankDataDetalTime).TotalSeconds;
            var canRequest = deltaTime > 60 && !mDataCompetitive.IsUnderMaintenance || needToReq;
            if (canRequest)
            {
                mReqRankDataDetalTime = DateTime.Now;
            }
            return canRequest;
        }

        /// <summary>
        /// When allowed, requests ranks from 1 up to the configured top-X count, including the
        /// player's own rank, and refreshes friend details. It returns whether anything was sent.
        /// </summary>
        public bool CheckNeedToReqRankData(bool needToReq = false)
        {
            if (this.NeedToReqRankData(needToReq))
            {
                GetRankInfoReq req = new GetRankInfoReq();
                req.begin_rank = 1;
                req.end_rank = E_ConstantValue.GetIntValue(E_ConstantType.E_ConstantShowRankTopX);
                req.need_self_rank = true;
                NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.GET_RANK_INFO_REQ, E_NetZoneCmd.GET_RANK_INFO_RSP, req);
                UIGlobalFunction.Instance.ReqFriendDetailData(false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends at most one claim per call. Unclaimed weekly rewards take priority; season
        /// settlements are claimed only once the week flag says the weekly rewards were received.
        /// </summary>
        public void ReqRankAwards()
        {
            if (RankInfo == null)
            {
                return;
            }
            Debug.Log("  、、、、、、、、、、、、RankInfo.rank_unclaimed_season_list.Count  " + RankInfo.rank_unclaimed_season_list.Count);
            if (!RankInfo.has_already_received_week_rewards)
            {
                RedeemRankWeekRewardsReq weekReq = new RedeemRankWeekRewardsReq();
                SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.MAIN_REDEEM_RANK_WEEK_REWARDS_REQ, weekReq);
                Debug.Log("  if 给服务器 发   E_NetZoneCmd.MAIN_REDEEM_RANK_WEEK_REWARDS_REQ");
            }
            else if (RankInfo.rank_unclaimed_season_list.Count > 0)
            {
                RedeemRankSettlementsReq settlementsReq = new RedeemRankSettlementsReq();
                SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.MAIN_REDEEM_RANK_SETTLEMENTS_REQ, settlementsReq);
                Debug.Log("给服务器 发MAIN_REDEEM_RANK_SETTLEMENTS_REQ");
            }
        }

        private void AddDivitionEffect(TBL.X_Rank.Data.Values data, bool isGrandMaster)
        {
            SimpleSingleton<UIEffectManager>.Instance.StopEffect(mDivitionIcon.transform);
            var dan = data.id;
            mDivitionIconEffectType = (eUIEffectType)(eUIEffectType.CompetitiveDevition1 + dan - 1);
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(mDivitionIconEffectType, mDivitionIcon.transform, new Vector3(-22, -35, 0), Vector3.one * 127.954f, default(Vector3), string.Empty, true, false, true);
        }

        /// <summary>
        /// Runs only when all_stat exists, but the heroes are taken from season_stat. The list is
        /// built with one slot per entry returned.
        /// </summary>
        private void UpdateHistory()
        {
            if (RankInfo != null && RankInfo.all_stat != null)
            {
                mMostPowerfullHeros = GeyTheMostPowerfulHeroes();
                if (null != mMultHeros && mMostPowerfullHeros != null)
                {
                    mMultHeros.SetAndExeOnInit(mMostPowerfullHeros.Count, new UnityAction<Transform, int>(SetHistoryHeroItem));
                }
            }
        }

        /// <summary>
        /// Sorts season_stat.hero_stat in place, so the role data's list order changes. The
        /// lambda's swapped parameter names give a descending order by won_rounds. The result holds
        /// only the first hero with won_rounds above 0, or is empty when none has won.
        /// </summary>
        private List<PbGameHeroStat> GeyTheMostPowerfulHeroes()
        {
            List<PbGameHeroStat> heroStats = RankInfo.season_stat.hero_stat;
            heroStats.Sort((item2, item1) =>
            {
                if (item1.won_rounds != item2.won_rounds)
                {
                    return item1.won_rounds - item2.won_rounds;
                }
                return item1.GetHashCode() - item2.GetHashCode();
            });
            List<PbGameHeroStat> result = new List<PbGameHeroStat>();
            for (int i = 0, count = heroStats.Count; i < count; i++)
            {
                PbGameHeroStat stat = heroStats[i];
                if (stat.won_rounds > 0)
                {
                    result.Add(stat);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// index must be below mMostPowerfullHeros.Count, which holds because UpdateHistory passes
        /// that count to the container.
        /// </summary>
        private void SetHistoryHeroItem(Transform obj, int index)
        {
            PbGameHeroStat stat = mMostPowerfullHeros[index];
            if (stat != null)
            {
                HistoryHerosUIDesc desc = obj.gameObject.GetComponent<HistoryHerosUIDesc>();
                desc.HeroIcon.sprite = mUIglobalFunction.GetHeroHeadIconByID(stat.id, 0);
                string heroName = mUIglobalFunction.GetHeroName(stat.id);
                ExtensionMethods.SetText(desc.HeroName, heroName);
                ExtensionMethods.SetText(desc.WinCount, stat.won_rounds);
                ExtensionMethods.SetTextById(desc.WinCountNote, 63072);
                ExtensionMethods.SetText(desc.LianShengCount, stat.top_win_streak);
                ExtensionMethods.SetTextById(desc.LianShengCountNote, 63073);
            }
        }

        /// <summary>
        /// Linear scan of the season reward table for the current season and the given rank level.
        /// It returns the first match, or null when none exists, and SetSeasonRewards then skips
        /// the list.
        /// </summary>
        public TBL.X_RankSeasonReward.Data.Values GetRankRewards(int rankLevel)
        {
            int seasonId = SimpleSingleton<DataManager>.Instance.GlobalData.CurGameSeasonId;
            List<TBL.X_RankSeasonReward.Data.Values> rewards = TBL.X_RankSeasonReward.Data.list;
            for (int i = 0, count = rewards.Count; i < count; i++)
            {
                TBL.X_RankSeasonReward.Data.Values reward = rewards[i];
                if (seasonId == reward.season_id && rankLevel == reward.rank_level)
                {
                    return reward;
                }
            }
            return null;
        }

        /// <summary>
        /// An item id missing from the item table hides its slot and skips the tip. reward_count
        /// must have at least as many entries as reward_id, since both are read with the same
        /// index.
        /// </summary>
        private void SetSeasonRewardItems(Transform trans, int index)
        {
            UIDescInfo desc = trans.GetComponent<UIDescInfo>();
            if (null != desc)
            {
                int itemId = mGameSeasonData.reward_id[index];
                TBL.X_Item.Data.Values item;
                if (TBL.X_Item.Data.map.TryGetValue(itemId, out item))
                {
                    mIconLoader.AddLoadIcon(desc.Icon, itemId, default(Color));
                    mIconLoader.AddLoadQuality(desc.Frame, item.quality);
                    ExtensionMethods.SetText(desc.Count, mGameSeasonData.reward_count[index].ToString());
                }
                else
                {
                    ExtensionMethods.SetActive2(trans.gameObject, false);
                    return;
                }
                StateEnum.SmallTipsPanelParam tipParam = new StateEnum.SmallTipsPanelParam();
                tipParam.obj = desc.Icon.gameObject;
                tipParam.ItemId = itemId;
                tipParam.IconSprite = desc.Icon.sprite;
                mUIglobalFunction.RegistShowSamllTipHandler(tipParam);
            }
        }

        /// <summary>
        /// Same pattern as SetSeasonRewardItems, but reads the week reward arrays of the current
        /// rank row, which must have matching lengths.
        /// </summary>
        private void SetWeekRewardItems(Transform trans, int index)
        {
            UIDescInfo desc = trans.GetComponent<UIDescInfo>();
            if (null != desc)
            {
                int itemId = mRankData.week_reward_id[index];
                TBL.X_Item.Data.Values item;
                if (TBL.X_Item.Data.map.TryGetValue(itemId, out item))
                {
                    mIconLoader.AddLoadIcon(desc.Icon, itemId, default(Color));
                    mIconLoader.AddLoadQuality(desc.Frame, item.quality);
                    ExtensionMethods.SetText(desc.Count, mRankData.week_reward_count[index].ToString());
                }
                else
                {
                    ExtensionMethods.SetActive2(trans.gameObject, false);
                    return;
                }
                StateEnum.SmallTipsPanelParam tipParam = new StateEnum.SmallTipsPanelParam();
                tipParam.obj = desc.Icon.gameObject;
                tipParam.ItemId = itemId;
                tipParam.IconSprite = desc.Icon.sprite;
                mUIglobalFunction.RegistShowSamllTipHandler(tipParam);
            }
        }

        /// <summary>
        /// Rank responses are forwarded only while the rank sub-view is open; otherwise they are
        /// dropped here.
        /// </summary>
        public void UpdateRankView(GetRankInfoRsp Rsp)
        {
            if (mRankView != null && mRankView.IsOpen())
            {
                mRankView.UpdateRankData(Rsp);
            }
        }

        /// <summary>
        /// Forwards to the level-up noter, telling it whether this is a season settlement or
        /// another settlement.
        /// </summary>
        public void ShowSettlementRewardNote(bool isSeasonSettlement)
        {
            Debug.Log(" ---- -isSeasonSettlement " + isSeasonSettlement);
            if (this.mPanelCompetitiveLevelUpNoter != null)
            {
                mPanelCompetitiveLevelUpNoter.OnShow(isSeasonSettlement);
            }
        }

        public override int GetPanelID()
        {
            return 26;
        }

        /// <summary>
        /// RankInfo must be read before GetRankData, and both before the refresh steps, since each
        /// of them reads these two fields.
        /// </summary>
        public override void Update()
        {
            RankInfo = mPlayerInfo.RoleInfo.rank_info;
            mRankData = mUIglobalFunction.GetRankData(RankInfo.level);
            SetRankSeasonData();
            UpdatePlayerDivitionInfo();
            UpdateHistory();
        }

        /// <summary>
        /// mDisposed makes a second call a no-op. The base panel is disposed before events are
        /// removed, and each field is replaced with whatever TryDispose returns.
        /// </summary>
        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                base.Dispose();
                RemoveEvents();
                mBtnRank = mBtnRank.TryDispose();
                mDivitionName = mDivitionName.TryDispose();
                mDivitionStage = mDivitionStage.TryDispose();
                mDivitionIcon = mDivitionIcon.TryDispose();
                mDivitionStageBg = mDivitionStageBg.TryDispose();
                mListStarsStateController =mListStarsStateController.TryDispose();
                mTimeOutInfo = mTimeOutInfo.TryDispose();
                mBtnStart1V1 = mBtnStart1V1.TryDispose();
                mBtnHistory = mBtnHistory.TryDispose();
                mMultRankRewardsSeason = mMultRankRewardsSeason.TryDispose();
                mSeasonRecord = mSeasonRecord.TryDispose();
                mRankView = mRankView.TryDispose();
                mPanelCompetitiveLevelUpNoter = mPanelCompetitiveLevelUpNoter.TryDispose();
                mPlayerInfo = null;
                RankInfo = null;
                mDataCompetitive = null;
                mGameSeasonData = null;
                mRankData = null;
                mUIglobalFunction = null;
                mMostPowerfullHeros = null;
                mMultRankRewardsWeek = null;
                mTopViewTitle = mTopViewTitle.TryDispose();
                mBtnHelp = mBtnHelp.TryDispose();
                mDivitaionData =mDivitaionData.TryDispose();
                mSliderBraveLeft = mSliderBraveLeft.TryDispose();
                mSliderBraveRight = mSliderBraveRight.TryDispose();
                mBraveScore = mBraveScore.TryDispose();
                mBraveNote = mBraveNote.TryDispose();

                mMultStar = mMultStar.TryDispose();
                mStarItem = mStarItem.TryDispose();
                mStarCount =mStarCount.TryDispose();
                mStarIcon = mStarIcon.TryDispose();
                mSeasonName =mSeasonName.TryDispose();
                mSeasonTime = mSeasonTime.TryDispose();
                mMultHeros = mMultHeros.TryDispose();
            }
        }

        private bool mDisposed;
    }
}
