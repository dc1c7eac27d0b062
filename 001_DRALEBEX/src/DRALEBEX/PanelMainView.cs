/*
 * Drives the lobby's main screen: it caches the prefab's buttons and badges, plays staggered
 * entrance animations and routes each click to another panel through dispatched commands or a Lua
 * panel call. Construction registers a top bar and a bottom button bar as affiliated panels, Init
 * then looks up every child and builds the helper objects, and InitEvent hooks clicks and
 * message-pipe listeners once. Each OnShow re-applies notch offsets, reads an optional mode
 * parameter, and recomputes every red-dot and icon state from the shared DataManager singletons.
 * OnHide resets per-visit state, and Dispose unhooks events and releases the cached references.
 */
using dataconfig;

namespace DRALEBEX
{
    using DG.Tweening;
    using Prime31;
    using proto;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;


    /// <summary>
    /// Main lobby panel; besides the panel lifecycle overrides it owns small helper objects (buff
    /// shower, world message, punishment note, mode-open checker, guide logic) that it forwards
    /// OnShow/OnHide/destroy calls to.
    /// </summary>
    public class PanelMainView : BasePanelAdapter, IDisposable
    {
        /// <summary>
        /// Mode passed in through m_params[0] on show; OnShow consumes it and resets it to 0 so
        /// later shows do not repeat the jump.
        /// </summary>
        private int mLastMode;
        /// <summary>
        /// Both of these are read from the DataManager singleton when the panel object is created,
        /// so they point at whatever instances exist at that moment; Dispose sets them to null.
        /// </summary>
        private DataPlayerInfo mPlayerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
        private DataGlobal dg = SimpleSingleton<DataManager>.Instance.GlobalData;

        private GameObject mBtnStartGame;
        private Text mBtnRandomNote;
        private RawImage mBtnStartGameImg;
        private RawImage mBattleCardImg;

        private GameObject mBtnShowMoreGameMode;
        private Text mBtnRankNote;

        private GameObject mBtnBattleCard;
        private GameObject mBattleCardRedPoint;
        private Text mBtnBattleTitle;

        private GameObject mBtnShowMode;
        private GameObject mBtnShowModeBottomZone;

        private Text mBtnSignTitel;
        private GameObject mRedPoint;
        /// <summary>
        /// Set back to 3 in OnHide.
        /// </summary>
        private float mTimer = 3;
        private bool mustCloseBottomView;

        private PanelMainSceneBottomBtnsView mBottonBtns;
        private PanelMainSceneDailyModeSlider mDailyModeSlider;
        private PanelMainWorldMessage mWorldMessageShower;
        private MainPanelModeOpenChecker mNewModeOpenNotifier;
        private PanelMainViewBuffShower mDoubleBuffShower;
        private PanelMainPunishimentNote mPunishimentNote;

        private GameObject mRightZoneTopIconsZone;
        private GameObject mBtnFirstRecharge;
        private GameObject mRedPointFirstRecharge;
        private MainViewGuideLogic mGuideLogic;
        //添加免费英雄
        Text FreeHeroText;
        GameObject FreeHero;
        GameObject FreeHeroRed;
        //添加神秘宝箱图标 Text
        Text MysterText;
        GameObject MysterBox;
        GameObject MysterBoxRed;
        //获得银宝箱银钥匙个数
        Text TreasureChestText;
        GameObject TreasureChest;
        GameObject TreasureChestRed;
        Text TreasureChestRedText;
        //每日任务
        Text DailyQuestsText;
        GameObject DailyQuests;
        GameObject DailyQuestsRed;

        /// <summary>
        /// Tri-state cache for NeedToGrayFristWinObj: -1 means nothing applied yet, 0 not gray, 1
        /// gray; OnHide resets it to -1 so the next call always reports a change.
        /// </summary>
        private int mIsFristWinGray = -1;

        private RectTransform mRightZone;
        private RectTransform mModes;
        private RectTransform mTop;
        private RectTransform mTopBgRight;
        private RectTransform mTopBgLeft;
        private RectTransform mTopHeroInfoRect;
        private RectTransform mBuffIconsRect;
        /// <summary>
        /// Right zone's left offset as authored in the prefab, captured once in Init so the notch
        /// adjustment in OnShow is always computed from the original value.
        /// </summary>
        private float mRightZoneMinX;

        /// <summary>
        /// Guards InitEvent and RemoveEvents so click and message handlers are added and removed
        /// exactly once each, even if either is called repeatedly.
        /// </summary>
        private bool mAddedEvents;
        private TestDebugLogAndMathMode testDebug;

        public PanelMainView()
        {
            // Root content panel whose prefab comes from the config path; the two affiliated
            // panels below are registered here so they open alongside this one.
            isRoot = true;
            PanelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_MAIN_PATH);

            AffiliatedPanelParam apTopView = new AffiliatedPanelParam();
            apTopView.ModelId = 59;
            apTopView.PanelName = "PanelTopView";
            // Top view parameters come from UIPanelManager; this panel is set as parent and the
            // top view is placed at local sibling index 6 under it.
            OpenTopViewParam topParam = UIPanelManager.GetTopViewParam(364, 2);
            topParam.parentPanel = this;
            topParam.localUISibling = 6;
            apTopView.Params = topParam;
            topParam.parentPanel = this;
            AddAffiliatedPanel(apTopView);

            AffiliatedPanelParam outputShower = new AffiliatedPanelParam();
            outputShower.ModelId = 18;
            outputShower.PanelName = "PanelMainSceneBottomBtnsView";
            // Bottom button bar is attached with IntParam -1 and no extra parameters.
            outputShower.IntParam = -1;
            AddAffiliatedPanel(outputShower);
        }

        public override int GetPanelID()
        {
            return 2;
        }

        public override void Init()
        {
            // Looks up every child by its path in the prefab; each path must match the hierarchy
            // exactly or the later property access on the result fails.
            mRightZone = FindChild("RightZone") as RectTransform;
            // Read before OnShow can shift the zone for the notch, so this is the unshifted value.
            mRightZoneMinX = mRightZone.offsetMin.x;
            mModes = FindChild("Modes") as RectTransform;
            mTop = FindChild("PanelTop") as RectTransform;
            mBuffIconsRect = FindChild("PanelBuff") as RectTransform;
            mTopBgRight = FindChild("PanelTop/Top/MainSceneBg/Right") as RectTransform;
            mTopBgLeft = FindChild("PanelTop/Top/MainSceneBg/Left") as RectTransform;
            mTopHeroInfoRect = FindChild("PanelTop/HeroInfo") as RectTransform;
            mBtnStartGame = FindChildObj("Modes/RandomFight");
            mBtnStartGameImg = this.GetChildUIScript<RawImage>("Modes/RandomFight/HeroMode");
            mBattleCardImg = this.GetChildUIScript<RawImage>("Modes/BattleCard");
            mBtnShowMoreGameMode = FindChildObj("Modes/RankBattle");
            mBtnBattleCard = FindChildObj("Modes/BattleCard");
            mBattleCardRedPoint = FindChildObj("Modes/BattleCard/RedPoint");
            mBtnRandomNote = mBtnStartGame.GetChildUIScript<Text>("Text");
            mBtnBattleTitle = mBtnBattleCard.GetChildUIScript<Text>("Title");
            mBtnRankNote = mBtnShowMoreGameMode.GetChildUIScript<Text>("Text");
            mBtnShowMode = FindChildObj("Modes/ShowZone");
            mBtnSignTitel = mBtnShowMode.GetChildUIScript<Text>("Title");
            mRedPoint = FindChildObj("Modes/ShowZone/RedPoint");

            mRightZoneTopIconsZone = FindChildObj("RightZone/IconsContainer/TopIcons");
            FreeHero = FindChildObj("RightZone/IconsContainer/FreeHero");
            FreeHeroText = FreeHero.GetChildUIScript<Text>("Free");
            FreeHeroRed = FreeHero.FindChildObj("Red");

            MysterBox = FindChildObj("RightZone/IconsContainer/MysterBox");
            MysterText = MysterBox.GetChildUIScript<Text>("Free");
            MysterBoxRed = MysterBox.FindChildObj("Red");
            // Fixed labels are set once here from text ids; InitComponentText sets the rest.
            MysterText.SetTextById(30396);

            TreasureChest = FindChildObj("RightZone/IconsContainer/TopIcons/TreasureChest");
            TreasureChestText = TreasureChest.GetChildUIScript<Text>("Free");
            TreasureChestRed = TreasureChest.FindChildObj("Red");
            TreasureChestRedText = TreasureChest.GetChildUIScript<Text>("Red/Num");
            TreasureChestText.SetTextById(9616);//银宝箱

            DailyQuests = FindChildObj("RightZone/IconsContainer/TopIcons/DailyQuests");
            DailyQuestsText = DailyQuests.GetChildUIScript<Text>("Daily");
            DailyQuestsRed = DailyQuests.FindChildObj("Red");
            // Daily quest dot starts hidden and is only turned on by OnShow or UpdatePlayerInfo
            // from the player's daily red-point flag.
            DailyQuestsRed.SetActive(false);
            FreeHeroText.SetTextById(30395);

            mBtnFirstRecharge = FindChildObj("RightZone/IconsContainer/BtnFirstRecharge");
            mRedPointFirstRecharge = FindChildObj("RightZone/IconsContainer/BtnFirstRecharge/RedPoint");
            GameObject guideObj = FindChildObj("RightZone/BattleGuide");
            mGuideLogic = new MainViewGuideLogic(guideObj);
            mGuideLogic.SetActive(false);
            mBtnFirstRecharge.GetChildUIScript<Text>("Note").SetTextByUpperChar(64003);
            // Hidden until ShowFirstVictory decides from the player's reward state whether to show
            // it.
            mBtnFirstRecharge.SetActive2(false);

            mDoubleBuffShower = new PanelMainViewBuffShower(this);

            mWorldMessageShower = new PanelMainWorldMessage();
            mWorldMessageShower.Init(m_go);

            mPunishimentNote = new PanelMainPunishimentNote(m_go);
            mNewModeOpenNotifier = new MainPanelModeOpenChecker(m_go);

            UIGlobalFunction.Instance.LoadHotterTexture(mBtnStartGameImg, "UI/MainView/main_screen_image");
            // Battle card artwork depends on the season id: season 2 loads the "before" texture,
            // any other id loads the "current" one.
            if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == 2)
            {
                UIGlobalFunction.Instance.LoadHotterTexture(mBattleCardImg, "UI/MainView/main_screen_image_before");
            }
            else
            {
                UIGlobalFunction.Instance.LoadHotterTexture(mBattleCardImg, "UI/MainView/main_screen_image_current");
            }
            InitComponentText();
            // Order matters: text is set and the Lua test button configured before the entrance
            // animations are registered, and the cursor lock is cleared last.
            CheckLuaTest();
            InitAnimation();
            EventArguments e = new EventArguments();
            // Called directly with an empty argument set, the same handler that the cursor-lock
            // event invokes later.
            SetCursorLockNone(ref e);
        }
        /// <summary>
        /// Registers five tween specs with the shared UIPanelAnimation; they run on each OnShow.
        /// Delays are staggered (0 s for the rank button, 0.1 s for the start button, 0.2 s for the
        /// battle card and activity zone, 0.3 s for the right zone) so elements arrive in sequence,
        /// each fading 0 to 1 over 0.4 s.
        /// </summary>
        private void InitAnimation()
        {
            //行动按钮
            UIPanelAnimationPrama pointAnimationPrama = new UIPanelAnimationPrama();
            pointAnimationPrama.Obj = mBtnStartGame.transform;
            pointAnimationPrama.ALPHA = true;
            pointAnimationPrama.StartAlpha = 0;
            pointAnimationPrama.EndAlpha = 1;
            pointAnimationPrama.AlphaCostTime = 0.4f;
            pointAnimationPrama.AlphaDelayTime = 0.1f;
            pointAnimationPrama.TRANSPOSITION = true;
            // Start button slides horizontally from x = -560 to x = -212 (348 units) while y stays
            // at 18.6.
            pointAnimationPrama.TransStartPos = new Vector3(-560, 18.6f, 0);
            pointAnimationPrama.TransEndPos = new Vector3(-212, 18.6f, 0);
            pointAnimationPrama.TransCostTime = 0.4f;
            pointAnimationPrama.TransDelayTime = 0.1f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, pointAnimationPrama);

            UIPanelAnimationPrama unlockAnimationPrama = new UIPanelAnimationPrama();
            unlockAnimationPrama.Obj = mBtnShowMoreGameMode.transform;
            unlockAnimationPrama.ALPHA = true;
            unlockAnimationPrama.StartAlpha = 0;
            unlockAnimationPrama.EndAlpha = 1;
            unlockAnimationPrama.AlphaCostTime = 0.4f;
            // No delay values are set here, so this button's fade and slide start as soon as Play
            // is called.
            unlockAnimationPrama.TRANSPOSITION = true;
            unlockAnimationPrama.TransStartPos = new Vector3(0, -18.6f, 0);
            unlockAnimationPrama.TransEndPos = new Vector3(217.5f, -18.6f, 0);
            unlockAnimationPrama.TransCostTime = 0.4f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, unlockAnimationPrama);

            //战斗卡入口
            UIPanelAnimationPrama cardAnimationPrama = new UIPanelAnimationPrama();
            cardAnimationPrama.Obj = mBtnBattleCard.transform;
            cardAnimationPrama.ALPHA = true;
            cardAnimationPrama.StartAlpha = 0;
            cardAnimationPrama.EndAlpha = 1;
            cardAnimationPrama.AlphaCostTime = 0.4f;
            cardAnimationPrama.AlphaDelayTime = 0.2f;
            cardAnimationPrama.TRANSPOSITION = true;
            cardAnimationPrama.TransStartPos = new Vector3(526, -400, 0);
            cardAnimationPrama.TransEndPos = new Vector3(236, -400, 0);
            cardAnimationPrama.TransCostTime = 0.4f;
            cardAnimationPrama.TransDelayTime = 0.2f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, cardAnimationPrama);

            UIPanelAnimationPrama equipmentAnimationPrama = new UIPanelAnimationPrama();
            equipmentAnimationPrama.Obj = mBtnShowMode.transform;
            equipmentAnimationPrama.ALPHA = true;
            equipmentAnimationPrama.StartAlpha = 0;
            equipmentAnimationPrama.EndAlpha = 1;
            equipmentAnimationPrama.AlphaCostTime = 0.4f;
            equipmentAnimationPrama.AlphaDelayTime = 0.2f;
            equipmentAnimationPrama.TRANSPOSITION = true;
            equipmentAnimationPrama.TransStartPos = new Vector3(526, 150.5f, 0);
            equipmentAnimationPrama.TransEndPos = new Vector3(236, 150.5f, 0);
            equipmentAnimationPrama.TransCostTime = 0.4f;
            equipmentAnimationPrama.TransDelayTime = 0.2f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, equipmentAnimationPrama);
            //右侧按钮

            UIPanelAnimationPrama rightBtnAnimationPrama = new UIPanelAnimationPrama();
            // Right zone only fades in; it has no position tween.
            rightBtnAnimationPrama.Obj = mRightZone.transform;
            rightBtnAnimationPrama.ALPHA = true;
            rightBtnAnimationPrama.StartAlpha = 0;
            rightBtnAnimationPrama.EndAlpha = 1;
            rightBtnAnimationPrama.AlphaCostTime = 0.4f;
            rightBtnAnimationPrama.AlphaDelayTime = 0.3f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, rightBtnAnimationPrama);
        }
        /// <summary>
        /// Activity red dot follows the player's second activity-receive flag; called on show, on
        /// player-info updates and from both message handlers below.
        /// </summary>
        public void SigninReceive()
        {
            mRedPoint.SetActive2(mPlayerInfo.GetActivityReceive2());
        }

        /// <summary>
        /// Handler for the Lua-side REFRESH_ACTIVITY_POINT message; ignores its arguments and
        /// recomputes the dot the same way SigninReceive does.
        /// </summary>
        private void LuaToRefreshActivityPoint(MsgPipe sender, string type, object data)
        {
            mRedPoint.SetActive2(mPlayerInfo.GetActivityReceive2());
        }

        private void OnUpdatePlayerInfo(ref EventArguments e)
        {
            SigninReceive();
        }

        private void InitComponentText()
        {
            mBtnRandomNote.SetTextById(15001); //Btn_random
            mBtnRankNote.SetTextById(15002); //Btn_rank
            mBtnBattleTitle.SetTextById(250101); //战斗卡
            mBtnSignTitel.SetTextById(250018); //活动
            DailyQuestsText.SetTextById(60002);
        }

        /// <summary>
        /// Subscribes all click handlers plus three message listeners; every subscription here has
        /// a matching removal in RemoveEvents, so a handler added here must also be removed there.
        /// </summary>
        public override void InitEvent()
        {
            if (mAddedEvents)
            {
                return;
            }
            mAddedEvents = true;

            // The start-game button opens the ranked flow (SelectRankMode), while the button
            // stored as the "more game mode" field opens the mode-match panel.
            UGUIClickHandler.Get(mBtnStartGame).onPointerClick += OnSelectRankBattleMode;
            UGUIClickHandler.Get(mBtnShowMoreGameMode).onPointerClick += OnSelectMoreGameModeBtn;
            UGUIClickHandler.Get(mBtnBattleCard).onPointerClick += OnShowBattleCard;
            UGUIClickHandler.Get(mBtnShowMode).onPointerClick += ShowZone;

            UGUIClickHandler.Get(FreeHero).onPointerClick += OnFreeHeroClick;
            UGUIClickHandler.Get(MysterBox).onPointerClick += OnMysterBoxClick;
            UGUIClickHandler.Get(TreasureChest).onPointerClick += OnTreasureChestClick;
            UGUIClickHandler.Get(DailyQuests).onPointerClick += OnDailyQuestsClick;

            UGUIClickHandler.Get(mBtnFirstRecharge).onPointerClick += OpenFirstRechageView;

            LuaMsgPipe.m_MsgPipe.Regist("REFRESH_ACTIVITY_POINT", LuaToRefreshActivityPoint);

            E_GameEvent.sNotifier.Regist("CHECK_CURSOR_LOCKSTATE", SetCursorLockNone);
            PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
        }
        /// <summary>
        /// Mirror of InitEvent, called from Dispose; does nothing unless InitEvent ran.
        /// </summary>
        private void RemoveEvents()
        {
            if (!mAddedEvents)
            {
                return;
            }
            mAddedEvents = false;

            UGUIClickHandler.Get(mBtnStartGame).onPointerClick -= OnSelectRankBattleMode;
            UGUIClickHandler.Get(mBtnShowMoreGameMode).onPointerClick -= OnSelectMoreGameModeBtn;
            UGUIClickHandler.Get(mBtnBattleCard).onPointerClick -= OnShowBattleCard;
            UGUIClickHandler.Get(mBtnShowMode).onPointerClick -= ShowZone;

            UGUIClickHandler.Get(mBtnFirstRecharge).onPointerClick -= OpenFirstRechageView;

            UGUIClickHandler.Get(FreeHero).onPointerClick -= OnFreeHeroClick;
            UGUIClickHandler.Get(MysterBox).onPointerClick -= OnMysterBoxClick;
            UGUIClickHandler.Get(TreasureChest).onPointerClick -= OnTreasureChestClick;
            UGUIClickHandler.Get(DailyQuests).onPointerClick -= OnDailyQuestsClick;
            LuaMsgPipe.m_MsgPipe.Remove("REFRESH_ACTIVITY_POINT", LuaToRefreshActivityPoint);

            E_GameEvent.sNotifier.Remove("CHECK_CURSOR_LOCKSTATE", SetCursorLockNone);
            PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
        }

        /// <summary>
        /// Ignores its argument and just releases the cursor lock.
        /// </summary>
        private void SetCursorLockNone(ref EventArguments e)
        {
            InputHelper.SetCursorLockNone();
        }

        /// <summary>
        /// When the team leader leaves, the local match data is cleared; the matching panel is
        /// closed and a tip shown only if that panel exists and is currently open.
        /// </summary>
        public void OnTeamLeaderQuitNotify()
        {
            SimpleSingleton<GlobalFunction>.Instance.ClearMatchData();

            object obj = UIPanelManager.GetPanel("PanelMatchingView");
            if (obj != null)
            {
                PanelMatchingView p = obj as PanelMatchingView;
                if (p != null && p.IsOpen())
                {
                    UIPanelManager.HidePanelByNameFromStack("PanelMatchingView",true);
                    UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetStringById(174),true);
                }
            }
        }

        /// <summary>
        /// Click handlers return false when the action is blocked by a module switch or matching
        /// state, true once the action has been started.
        /// </summary>
        private bool OnSelectMoreGameModeBtn(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            if (!ModelActiveConfig.IsModeGameModuleOpen)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(100001));
                return false;
            }
            SelectMoreGameMode();
            return true;
        }

        private bool OnSelectRankBattleMode(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            SelectRankMode();
            return true;
        }

        private bool OnShowBattleCard(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // When the season is closed a tip is shown but true is still returned, since the click
            // was handled.
            if (!SimpleSingleton<BattleCardModel>.Instance.IsSeasonOpen())
            {
                string s = ExtensionMethods.GetStringById(-60);
                UIPanelManager.ShowTipsWithText(s);
                return true;
            }
            // The main panel hides itself before dispatching so the opened view replaces it in the
            // stack.
            HidePanel(true);
            PanelEvents.notifier.DispatchCmd("OPEN_BATTLECARD_VIEW", null);
            return true;
        }

        private bool OpenLink(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            Application.OpenURL("https://community.example/invite");
            return true;
        }
        UniWebView mWebView;
        /// <summary>
        /// Opens a full-screen in-app web view; the field guard means at most one view is open from
        /// here at a time.
        /// </summary>
        public void LoadFromFile()
        {
            if (mWebView != null)
                return;
            mWebView = CreateWebView();
            mWebView.url = "https://community.example/invite";
            int screenH = UniWebViewHelper.screenHeight;
            mWebView.insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
            // Clearing the field when the view asks to close lets the next call create a fresh
            // view; returning true allows the close.
            mWebView.OnWebViewShouldClose +=
              (webView) =>
              {
                  mWebView = null;
                  return true;
              };
            mWebView.Load();
            mWebView.Show();
        }
        /// <summary>
        /// Reuses a scene object named "WebView" if one exists, otherwise creates it, then adds a
        /// new UniWebView component with its toolbar shown.
        /// </summary>
        UniWebView CreateWebView()
        {
            GameObject webObj = GameObject.Find("WebView");
            if (webObj == null)
                webObj = new GameObject("WebView");
            UniWebView webView = webObj.AddComponent<UniWebView>();
            webView.toolBarShow = true;
            return webView;
        }
        private bool OnDailyQuestsClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            if (!ModelActiveConfig.IsDailyTaskOpen)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(100001));
                return false;
            }
            HidePanel(true);
            PanelEvents.notifier.DispatchCmd("PANEL_DAILY_OPEN", null);
            return true;
        }
        /// <summary>
        /// Activity zone opens the Lua "Activity" panel instead of dispatching a C# command.
        /// </summary>
        private bool ShowZone(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            LuaEntrance.OpenPanel("Activity", "PanelActivity", 3);

            return true;
        }

        /// <summary>
        /// Sign-in is unlocked when the player's level is at least the level the function-open
        /// table lists for the sign-in block id; for example level 12 against a required 10 returns
        /// true.
        /// </summary>
        private bool IsSignInUnLocked()
        {
            int playerLevel = mPlayerInfo.GetPlayerCurLevel();
            int functionOpenLevel = (int)TBL.X_FunctionOpen.Data.map[E_BlockFuncion.SIGNIN_MODEL.y].level;
            return (playerLevel >= functionOpenLevel);
        }

        /// <summary>
        /// Runs on every visit, including via OnBack; state is re-derived here rather than cached,
        /// so any red dot or icon added must be refreshed here too.
        /// </summary>
        public override void OnShow()
        {
            if (GameMarker.Instance != null)
                GameMarker.Instance.SendCustomErrorToBugly();

            SimpleSingleton<UIPanelAnimation>.Instance.Play(this);

            // Notch layout: the mode area gets 206 units inset on both sides and the right zone
            // moves left by IphonexOffsetX. Its min offset is computed from the value saved in
            // Init, so repeated shows do not accumulate; e.g. with a saved -300 and an offset of
            // 60, offsetMin.x is -360 every time.
            if (GameConfig.IsIphonex)
            {
                mModes.offsetMin = new Vector2(206, mModes.offsetMin.y);
                mModes.offsetMax = new Vector2(-206, mModes.offsetMax.y);

                mRightZone.offsetMax = new Vector2(-GameConfig.IphonexOffsetX, mRightZone.offsetMax.y);
                mRightZone.offsetMin = new Vector2(mRightZoneMinX - GameConfig.IphonexOffsetX, mRightZone.offsetMin.y);
                mTopBgLeft.sizeDelta = new Vector2(580, mTopBgLeft.sizeDelta.y);
                mTopHeroInfoRect.SetAnchoredPosX(GameConfig.IphonexOffsetX);
                mBuffIconsRect.SetAnchoredPosX(710 );
            }

            SetReplayBtnState(true);

            // Optional first parameter picks a mode to jump into; parameters are cleared after
            // reading so a later show does not reuse them.
            if (m_params != null && m_params.Length > 0)
            {
                mLastMode = (int)m_params[0];
                m_params = null;
            }
            dg.CurLoginScenePanelID = ECurLoginSceneState.MAIN_VIEW;
            SimpleSingleton<MainViewTipsLogic>.Instance.ExcuteCurStep();

            ShowFirstVictory();
            if (DailyQuestsRed != null)
            {
                DailyQuestsRed.SetActive2(SimpleSingleton<DataManager>.Instance.PlayerInfo.HaveNewDailyRedPoint());
            }

            mWorldMessageShower.OnShow();

            if (mPunishimentNote != null)
            {
                mPunishimentNote.OnShow();
            }
            if (mDoubleBuffShower != null)
            {
                mDoubleBuffShower.OnShow();
            }
            SimpleSingleton<GlobalFunction>.Instance.SetMainSceneState(false);
            CheckNewModeOpenCondition();

            CheckLevelUp();

            SimpleSingleton<UIEffectManager>.Instance.
                CreateEffect(eUIEffectType.MainViewHeroEffect, mBtnStartGame.transform,
                    new Vector3(738, -269, 0), Vector3.one, 240*Vector3.up);
            // Moves the panel to the end of its parent's children so it renders above its
            // siblings.
            m_tran.SetAsLastSibling();

            // Modes 1 and 2 both go to the mode-match selection; any other value does nothing.
            if (mLastMode == 1)
                SelectMoreGameMode();
            else if( mLastMode == 2)
                SelectMoreGameMode();

            mLastMode = 0;

			SigninReceive();
            SetBoxRed();
            SetLimitedRed();
            SetBattleCardRedPoint();
            SetMysterBoxActive();
            SetTreasureChestState();
            SetFreeHeroUpdate();
            // Purchase events are queued with a 1.5 second delay after showing.
            GlobalLogic.gTimer.SetTimeout(UpFaceBookPCPurchaseData, 1.5f);
        }

        /// <summary>
        /// Sends every queued first-pay entry with one event name and every pay entry with another,
        /// in list order, then clears both queues so the same entries are not sent again on the
        /// next show.
        /// </summary>
        private void UpFaceBookPCPurchaseData(TimeoutInfo info)
        {

            if (FaceBookIAB.FirstPayData.Count>0)
            {
                for (int i = 0; i < FaceBookIAB.FirstPayData.Count; i++)
                {
                    FaceBookIAB.SendEventToFaceBook("dralebex_fb_initiated_checkout", FaceBookIAB.FirstPayData[i]);
                }
            }
            if (FaceBookIAB.PayData.Count> 0)
            {
                for (int i = 0; i < FaceBookIAB.PayData.Count; i++)
                {
                    FaceBookIAB.SendEventToFaceBook("dralebex_fb_purchase", FaceBookIAB.PayData[i]);
                }
            }
            FaceBookIAB.ClearPayData();
        }

        /// <summary>
        /// Hides the free hero icon once the player's free raffle list has 14 or more entries; with
        /// fewer entries the icon keeps whatever state it already has.
        /// </summary>
        private void SetFreeHeroUpdate()
        {
            List<uint> freeRaffleList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetFreeHRaffleList();
            if (freeRaffleList != null && freeRaffleList.Count >= 14)
            {
                FreeHero.SetActive2(false);
                return;
            }
        }

        /// <summary>
        /// Three cases: a pending first-pay reward shows the button with its red dot; no reward yet
        /// received shows the button without the dot; otherwise the button is hidden.
        /// </summary>
        private void ShowFirstVictory()
        {
            if (mPlayerInfo.IsHasFirstPaidReward())
            {
                mRedPointFirstRecharge.SetActive2(true);
                mBtnFirstRecharge.SetActive2(true);
            }else if (!mPlayerInfo.ISReward())
            {
                mBtnFirstRecharge.SetActive2(true);
                mRedPointFirstRecharge.SetActive2(false);
            }
            else
            {
                mBtnFirstRecharge.SetActive2(false);
            }
        }

        /// <summary>
        /// Lighter refresh for player-data changes while the panel stays visible; it recomputes the
        /// dots and the treasure badge but leaves the mystery box and free hero icons untouched.
        /// </summary>
        public void UpdatePlayerInfo()
        {
            CheckNewModeOpenCondition();
            
			SigninReceive();
            SetBoxRed();
            SetLimitedRed();
            SetBattleCardRedPoint();
            SetTreasureChestState();
            if (DailyQuestsRed != null)
            {
                DailyQuestsRed.SetActive2(SimpleSingleton<DataManager>.Instance.PlayerInfo.HaveNewDailyRedPoint());
            }
        }

        private void CheckNewModeOpenCondition()
        {
            if (mNewModeOpenNotifier != null)
            {
                mNewModeOpenNotifier.CheckNewModeOpenCondition();
            }
        }

        /// <summary>
        /// The level-up note logic may be null, in which case no check is made.
        /// </summary>
        private void CheckLevelUp()
        {
            PanelLevelUpNoteLogic levelUpNoteLogic = GameLogic.Instance.mUILogic.mLevelUpNoteLogic;
            if (levelUpNoteLogic != null)
            {
                levelUpNoteLogic.CheckLevelUp();
            }
        }

        /// <summary>
        /// Undoes per-visit work from OnShow: stops animations, hides replay buttons, resets the
        /// gray cache and tells helpers and the global state that the main scene is no longer
        /// shown.
        /// </summary>
        public override void OnHide()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.StopAnimation(this);
            mTimer = 3;
			UIGlobalFunction.Instance.RemoveUpdateNetState ();
            UIGlobalFunction.Instance.DetoryHeroShowMode();
            mNewModeOpenNotifier.OnHide();
            SetReplayBtnState(false);
            mIsFristWinGray = -1;
            if (mPunishimentNote != null)
            {
                mPunishimentNote.OnHide();
            }
            if (mDoubleBuffShower != null)
            {
                mDoubleBuffShower.OnHide();
            }
            SimpleSingleton<GlobalFunction>.Instance.SetMainSceneState(true);
        }

        /// <summary>
        /// The test debug object is searched for lazily and only while replay buttons are enabled
        /// in config; once found it is kept for later calls.
        /// </summary>
        private void SetReplayBtnState(bool showBtn)
        {
            if (GameConfig.showReplayBtns)
            {
                if (null == testDebug)
                    testDebug = GameObject.FindObjectOfType<TestDebugLogAndMathMode>();
                if (null != testDebug)
                    testDebug.ShowReplayBtns(showBtn);
            }
        }

        /// <summary>
        /// Returning to this panel clears parameters first so OnShow does not jump into a mode
        /// again.
        /// </summary>
        public override void OnBack()
        {
            m_params = null;
            OnShow();
        }

        /// <summary>
        /// Removes every click handler from five of the buttons and drops references; the world
        /// message and mode-open helpers get their destroy call here.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(mBtnShowMode).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnStartGame).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnShowMoreGameMode).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnBattleCard).RemoveAllHandler(true);
            UGUIClickHandler.Get(DailyQuests).RemoveAllHandler(true);//每日任务
            mBtnStartGame = null;
            mBtnRandomNote = null;
            mBtnShowMoreGameMode = null;
            mBtnRankNote = null;
            mBtnBattleCard = null;
            mBtnBattleTitle = null;
            mBtnShowMode = null;
            mBtnShowModeBottomZone = null;
            mRedPoint = null;
            mBottonBtns = null;

            mWorldMessageShower.OnDestory();
            mWorldMessageShower = null;

            mNewModeOpenNotifier.OnDestory();
            mNewModeOpenNotifier = null;

            mRightZoneTopIconsZone = null;
            // TryDispose's result is assigned back, the same pattern Dispose uses for every field.
            DailyQuestsRed = DailyQuestsRed.TryDispose();
        }

        private bool OpenFirstRechageView(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            if (!ModelActiveConfig.IsFirstRechargeOpen)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(100001));
                return false;
            }
            PanelEvents.notifier.DispatchCmd("PANEL_FIRST_RECHARGE_OPEN", null);
            return true;
        }

        /// <summary>
        /// While matching, a tip is shown and the server is asked to recheck matching status
        /// instead of opening anything. Otherwise the mode-match panel opens only when the fight
        /// module switch is on; true is returned in both of those cases.
        /// </summary>
        private bool SelectMoreGameMode()   //主场景进入更多玩法模式选择面板
        {
            if (dg.IsInMatching)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(139));
                MatchCheckMatchingReq req = new MatchCheckMatchingReq();
                SimpleSingleton<NetworkManager>.Instance.SendCmd((int)E_NetZoneCmd.MATCH_CHECK_MATCHING_REQ, req);
                return false;
            }
            if (ModelActiveConfig.IsFightModelOpen)
            {
                HidePanel(true);
                PanelEvents.notifier.DispatchCmd("PANEL_OPEN_MODEL_MATCH", null);
            }

            return true;
        }

        /// <summary>
        /// Training mode is local: it turns off network mode and, unless forced into test mode,
        /// writes the mode, scene type, map and team sizes into global data before opening hero
        /// selection.
        /// </summary>
        private bool SelectTrainMode()  //主场景进入训练模式
        {
            if (dg.IsInMatching)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(139));
                return false;
            }
            HidePanel(true);
            VMConfig.NetworkMode = false;
            if (GameConfig.ForceBeginInTestMode)
            {
                PanelEvents.notifier.DispatchCmd("PANEL_OPEN_MODEL_MATCH", null);
            }
            else
            {
                dg.GameMode = 1002;
                dg.CurSceneModeType = GameConfig.TRAIN_MODE;
                dg.SetMapName(GameConfig.TRAIN_MAP);
                dg.TeamerMaxCount = 1;
                dg.FriendlyArmyCount = 1;
                PanelEvents.notifier.DispatchCmd("PANLE_OPEN_SELECT_HERO", null);
            }
            return true;
        }

        /// <summary>
        /// Gate order: function-open check first, then CanStartRankGame, which returns 0 when
        /// allowed and otherwise an error code plus a time that are handed to the explanatory note.
        /// Only after both pass is the competitive module switch checked.
        /// </summary>
        private bool SelectRankMode()
        {
            if (!FuncOpenUtils.ClickOpen(E_BlockFuncion.RANK_BATTLE))
            {
                return false;
            }
            float time = 0f;
            int playerLevel = mPlayerInfo.GetPlayerCurLevel();
            int ret = UIGlobalFunction.Instance.CanStartRankGame(playerLevel, ref time);
            if (ret == 0)
            {
                if (!ModelActiveConfig.IsCompetiveOpen)
                {
                    UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(100001));
                    return false;
                }
                HidePanel(true);
                PanelEvents.notifier.DispatchCmd("PANEL_COMPETITIVE_OPEN", null);
                // Panel opens first; if a match is already in progress the server is asked to
                // confirm the matching status so the opened panel can reflect it.
                if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInMatching)
                {
                    MatchCheckMatchingReq req = new MatchCheckMatchingReq();
                    SimpleSingleton<NetworkManager>.Instance.SendCmd((int)E_NetZoneCmd.MATCH_CHECK_MATCHING_REQ, req);
                }
            }
            else
            {
                UIGlobalFunction.Instance.ShowCannotBeginRankGameNote(GameConfig.uid, ret, time);
            }
            return true;
        }

        private bool SelectDailyMode()
        {
            if (dg.IsInMatching)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(139));
                return false;
            }
            HidePanel(true);
            PanelEvents.notifier.DispatchCmd("PANEL_OPEN_MODEL_MATCH", null);
            return true;
        }

        /// <summary>
        /// Only updates while the label is active and enabled. Time is unsigned, so the first
        /// branch runs only at 0 and shows the single italic label; any positive value adds a
        /// second, larger amber line with the time formatted by TimeUtil, for example label then
        /// the formatted 3600 seconds.
        /// </summary>
        public void SetFreeHeroRefreshTime(uint Time)
        {
            if(FreeHeroText != null && FreeHeroText.isActiveAndEnabled)
            {
                string str = string.Empty;
                if (Time <= 0)
                {
                    str = ExtensionMethods.GetStringById(30382);
                    str = "<color=#FFFFFF><size=18><i>" + str + "</i></size></color>";
                }
                else
                {
                    str = "<color=#FFFFFF><size=18><i>{0}</i></size></color>\n<color=#FFBF00><size=24>{1}</size></color>";
                    str = string.Format(str, ExtensionMethods.GetStringById(30382), TimeUtil.FormatTime(Time, 2));
                }
                FreeHeroText.SetTextByUpperChar(str);
            }
        }

        /// <summary>
        /// Returns true only when the requested gray state differs from the last applied one and
        /// records it. Starting from -1, a call with true stores 1 and returns true, a second call
        /// with true returns false, and a call with false stores 0 and returns true.
        /// </summary>
        private bool NeedToGrayFristWinObj(bool isGray)
        {
            int grayState = isGray ? 1 : 0;
            if (mIsFristWinGray == grayState)
            {
                return false;
            }
            mIsFristWinGray = grayState;
            return true;
        }

        /// <summary>
        /// Test button is shown only when the Lua test flag is on; listeners are cleared before
        /// adding so repeated Init calls do not stack clicks.
        /// </summary>
        void CheckLuaTest()
        {
            GameObject go = FindChildObj("LuaTest");
            if (LuaConfig.OPEN_LUA_TEST)
            {
                go.SetActive2(true);
                Button myLuaBtn = go.GetChildUIScript<Button>("TestLuaBtn");
                myLuaBtn.onClick.RemoveAllListeners();
                myLuaBtn.onClick.AddListener(() =>
                {
                    LuaEntrance.OpenPanel("Test", "TestLuaView", 3);
                });
            }
            else
            {
                go.SetActive2(false);
            }
        }

        private bool OnMysterBoxClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInMatching)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(139));
                return false;
            }
            HidePanel(true);
            PanelEvents.notifier.DispatchCmd("PANEL_MYSTER_BOX_OPEN", null);
            return true;
        }

        /// <summary>
        /// Unlike the other icon handlers, this one opens its panel even while matching.
        /// </summary>
        public bool OnTreasureChestClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            HidePanel(true);
            PanelEvents.notifier.DispatchCmd("PANEL_TREASURE_CHEST_OPEN", null);
            return true;
        }

        private bool OnFreeHeroClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInMatching)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(139));
                return false;
            }
            HidePanel(true);
            PanelEvents.notifier.DispatchCmd("PANEL_LUCKY_BOX_OPEN", null);
            return true;
        }

        /// <summary>
        /// 是否持有神秘宝箱
        /// </summary>
        private void SetMysterBoxActive()
        {
            DataPlayerInfo Player = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            // Icon is hidden when the draw-type value is 1 or 5 and shown for any other value.
            uint ownTimes = Player.GetCurDrawDataByType((int)DataPlayerInfo.EMysterBoxInfoType.DRAW_TYPE);
            bool isHave = ownTimes == 1 || ownTimes == 5;
            MysterBox.SetActive2(!isHave);
        }

        /// <summary>
        /// Badge counts how many chests the player's keys can open: silver keys divided by the
        /// silver box's initial buy count plus gold keys divided by the gold box's. Each divisor
        /// defaults to 100, and if the gold entry is missing the divisor from the silver step is
        /// reused. Example: 250 silver keys at 100 each give 2, 30 gold keys at 50 each give 0, so
        /// the badge reads "2"; totals above 9 read "9+".
        /// </summary>
        private void SetTreasureChestState()
        {
            int treasureChestNum = 0;
            int needNum = 100;
            var silvercondig = UIGlobalFunction.Instance.GetMallInfoByItemId(SimpleSingleton<TreasureChestModel>.Instance.SliverBoxID);
            if(silvercondig != null)
            {
                needNum = (int)silvercondig.initialbuy_cnt[0];
            }
            int playerSilverKeyNum = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.silver_key;
            treasureChestNum += (playerSilverKeyNum/needNum);

            var Goldcondig = UIGlobalFunction.Instance.GetMallInfoByItemId(SimpleSingleton<TreasureChestModel>.Instance.GoldBoxID);
            if (Goldcondig != null)
            {
                needNum = (int)Goldcondig.initialbuy_cnt[0];
            }
            int playerGoldKeyNum = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.gold_key;
            treasureChestNum += (playerGoldKeyNum / needNum);

            TreasureChestRed.SetActive2(treasureChestNum>0);
            // The number text is only written when positive; at zero the red dot is hidden so the
            // old text is not visible.
            if (treasureChestNum > 0)
            {
                TreasureChestRedText.text = treasureChestNum > 9 ? "9+" : treasureChestNum.ToString();
            }
        }
        private void SetBoxRed()
        {
            FreeHeroRed.SetActive2(GetStoreRedPoint());
        }

        /// <summary>
        /// Limited-box red dot is on when the TIMES draw value is exactly 0.
        /// </summary>
        private void SetLimitedRed()
        {
            DataPlayerInfo Player = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            bool isOwn = Player.GetCurDrawDataByType((int)DataPlayerInfo.EMysterBoxInfoType.TIMES) == 0 ? true : false;
            MysterBoxRed.SetActive2(isOwn);
        }

        /// <summary>
        /// Free raffle dot is on when server time has reached the next raffle time and the free
        /// raffle is open; e.g. next 1000, now 1005 and open gives true, while now 995 gives false.
        /// </summary>
        private bool GetStoreRedPoint()
        {
            var dataMag = SimpleSingleton<DataManager>.Instance;
            uint nextTime = dataMag.PlayerInfo.GetNextRaffleTime();
            uint curTime = dataMag.GlobalData.CurServerTime;
            bool freeRaffleOpen = dataMag.PlayerInfo.GetFreeRaffleIsOpen();
            bool freeRaffleTime = curTime >= nextTime && freeRaffleOpen;
            return freeRaffleTime;
        }
        private void SetBattleCardRedPoint()
        {
            mBattleCardRedPoint.SetActive2(GetBattleCardRedPoint());
        }

        private bool GetBattleCardRedPoint()
        {
            return SimpleSingleton<BattleCardModel>.Instance.CheckMainRed();
        }
        /// <summary>
        /// Makes Dispose run its body at most once.
        /// </summary>
        private bool mDisposed;

        /// <summary>
        /// Calls base Dispose, unsubscribes events, disposes the helper objects, then releases each
        /// cached reference by assigning TryDispose's result back to the field.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;
            base.Dispose();

            RemoveEvents();
            if (mDoubleBuffShower != null)
            {
                mDoubleBuffShower.Dispose();         
            }
            if (mPunishimentNote != null)
            {
                mPunishimentNote = mPunishimentNote.TryDispose();
            }
            
            mPlayerInfo = null;
            dg = null;
            
            mBtnStartGame = mBtnStartGame.TryDispose();
            mBtnRandomNote = mBtnRandomNote.TryDispose();
            mBtnShowMoreGameMode = mBtnShowMoreGameMode.TryDispose();
            mBtnRankNote = mBtnRankNote.TryDispose();
            mBtnBattleCard = mBtnBattleCard.TryDispose();
            mBtnBattleTitle = mBtnBattleTitle.TryDispose();
            mBtnShowMode = mBtnShowMode.TryDispose();
            mBtnShowModeBottomZone = mBtnShowModeBottomZone.TryDispose();
            mRedPoint = mRedPoint.TryDispose();
            mBottonBtns = mBottonBtns.TryDispose();
            mWorldMessageShower = mWorldMessageShower.TryDispose();
            mNewModeOpenNotifier = mNewModeOpenNotifier.TryDispose();
            mRightZoneTopIconsZone = mRightZoneTopIconsZone.TryDispose();
            mBtnFirstRecharge = mBtnFirstRecharge.TryDispose();
            FreeHero = FreeHero.TryDispose();
            FreeHeroText = FreeHeroText.TryDispose();
            mGuideLogic = mGuideLogic.TryDispose();
            DailyQuestsRed = DailyQuestsRed.TryDispose();
            TreasureChestText = TreasureChestText.TryDispose();
            TreasureChest = TreasureChest.TryDispose();
            TreasureChestRed = TreasureChestRed.TryDispose();
            TreasureChestRedText = TreasureChestRedText.TryDispose();
            mWebView = mWebView.TryDispose();
        }
    }
}
