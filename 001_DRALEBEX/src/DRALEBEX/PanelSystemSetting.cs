/*
 * Drives the settings screen, where five tab buttons each open one sub-panel (BASE, OPERATING,
 * VIEW, SOUND, ACCOUNT) built on first use as BaseSystemSetSubPanel subclasses. Init caches child
 * objects, sets labels, maps each tab button to its page and state controller, and registers entry
 * animations; InitEvent binds the clicks. A tab click goes through onClickBtnsGrounp to
 * changePanel, which hides the old sub-panel, shows the new one and sets the shared bottom
 * buttons; updateBtnsState then highlights the tab. OnShow branches on whether a battle scene is
 * active, restricting tabs and rebinding the quit button, while OnDestroy and Dispose release
 * handlers, sub-panels and references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using proto;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    /// <summary>
    /// Panel registered as a Content panel; curPage and mCurShow together track the visible tab,
    /// and only changePanel updates both.
    /// </summary>
    public class PanelSystemSetting : BasePanel
    {
        /// <summary>
        /// Page ids for the tabs. Init maps tab button i to page 1 + i, so the order after NONE
        /// must match mArrBtns; a tab click never produces NONE.
        /// </summary>
        public enum ESystemSetPage
        {
            NONE,
            BASE,
            OPERATING,
            VIEW,
            SOUND,
            ACCOUNT
        }
        /// <summary>
        /// Tab buttons in page order, from index 0 for BASE to 4 for ACCOUNT. The count 5 is also
        /// written into the loops of Init, InitEvent, OnDestroy and RemoveEvents, so all of them
        /// must change together.
        /// </summary>
        private GameObject[] mArrBtns = new GameObject[5];
        /// <summary>
        /// Starts at BASE, so the onClickBtnsGrounp(mArrBtns[0], null) call at the end of Init sees
        /// the same page and returns early; the first sub-panel is actually built by changePanel in
        /// OnShow.
        /// </summary>
        public ESystemSetPage curPage = ESystemSetPage.BASE;
        /// <summary>
        /// Lookup from tab button to page; onClickBtnsGrounp falls back to BASE for any object not
        /// in it.
        /// </summary>
        private Dictionary<GameObject, ESystemSetPage> mDicBtns = new Dictionary<GameObject, ESystemSetPage>();
        /// <summary>
        /// Lookup from tab button to its BtnStateController1. updateBtnsState reads it as a list to
        /// set the pressed and normal looks, and OnDestroy disposes its values one by one.
        /// </summary>
        private XDictionary<GameObject, BtnStateController1> mDicBtnStateController = new XDictionary<GameObject, BtnStateController1>();

        /// <summary>
        /// Sub-panel wrappers, each created by changePanel the first time its page is chosen and
        /// then reused across tab switches.
        /// </summary>
        private PanelBaseSet mBaseSet;
        private PanelOperatingSet mOperatingSet;
        private PanelViewSet mViewSet;
        private PanelSoundSet mSoundSet;
        private PanelSetAccountView mAccountView;
        
        private GameObject mBtnService;
        private GameObject mBtnUrl;
        private GameObject mBtnQuit;
        private GameObject mBtnQuitGame;
        /// <summary>
        /// Sub-panel currently shown, null until the first changePanel; it is hidden before another
        /// page is shown and again in OnHide.
        /// </summary>
        private BaseSystemSetSubPanel mCurShow;
        private GameObject bg;
        private Text mBtnServiceText, mBtnQuitText, mBtnUrlText, mBtnQuitGameText;
        /// <summary>
        /// Shown on the VIEW and SOUND pages, hidden on BASE and ACCOUNT, and left as it was on
        /// OPERATING.
        /// </summary>
        private GameObject mNeedHide;

        private GameObject mCancelOfQuit, mSureOfQuit, mQuitPanel, mServerPanel;
        private Text mServerTittle;
        private GameObject mServerCloseBtn;
        private Text mQuitTipText, mQuitTittle;

        private GameObject mBtnCommit;
        private InputField mServerField;

        private GameObject mBtnBackIconBack;
        private GameObject mBtnBackIconHome;
        /// <summary>
        /// Address opened by OnUrlBtnClick through Application.OpenURL.
        /// </summary>
        private string mNoteContent = @"http://legal.example/docs/EndUserAgreement.pdf";
        /// <summary>
        /// Set once the in-battle quit button has been moved, so the move in OnShow happens only
        /// once per panel instance.
        /// </summary>
        private bool ismove = false;
        /// <summary>
        /// Configures the panel before its prefab loads: Content type, prefab path, and one
        /// affiliated top-view panel whose params name this panel as parent and place it at local
        /// sibling 3.
        /// </summary>
        public PanelSystemSetting()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.SYSTEM_SETTING);

            AffiliatedPanelParam tAffiliatedPanelParam1 = new AffiliatedPanelParam();
            tAffiliatedPanelParam1.ModelId = 59;
            tAffiliatedPanelParam1.PanelName = "PanelTopView";
            OpenTopViewParam prama = UIPanelManager.GetTopViewParam(2000, 6);
            prama.parentPanel = this;
            prama.localUISibling = 3;
            tAffiliatedPanelParam1.Params = prama;

            AddAffiliatedPanel(tAffiliatedPanelParam1);

        }
        /// <summary>
        /// Must run once per instance, because mDicBtns.Add throws ArgumentException on a second
        /// run when the buttons are already keys.
        /// </summary>
        public override void Init()
        {
            FindChildObj("BtnsGrounp/Btns/BtnBase/Text").GetComponent<Text>().SetTextByUpperChar(2001);
            FindChildObj("BtnsGrounp/Btns/BtnOperating/Text").GetComponent<Text>().SetTextByUpperChar(2002);
            FindChildObj("BtnsGrounp/Btns/BtnView/Text").GetComponent<Text>().SetTextByUpperChar(2003);
            FindChildObj("BtnsGrounp/Btns/BtnSound/Text").GetComponent<Text>().SetTextByUpperChar(2004);
            this.GetChildUIScript<Text>("BtnsGrounp/Btns/BtnAccount/Text").SetTextById(11005);
            //通用区
            mBtnServiceText = this.GetChildUIScript<Text>("SubPanelContainer/Btns/BtnService/Text");
            mBtnQuitText = this.GetChildUIScript<Text>("SubPanelContainer/Btns/BtnQuit/Text");

            mBtnUrl = FindChildObj("SubPanelContainer/Btns/BtnUrl");
            mBtnUrlText = this.GetChildUIScript<Text>("SubPanelContainer/Btns/BtnUrl/Text");
            mBtnQuitGameText = this.GetChildUIScript<Text>("SubPanelContainer/Btns/BtnQuitGame/Text");
            mBtnUrlText.SetTextById(2058);
            mBtnServiceText.SetTextById(2039);
            mBtnQuitText.SetTextById(2040);
            mBtnQuitGameText.SetTextById(7008);

            mServerTittle = this.GetChildUIScript<Text>("SubPanelContainer/PanelServer/Tittle");
            mServerCloseBtn = FindChildObj("SubPanelContainer/PanelServer/CloseBtn");

            mQuitTittle = this.GetChildUIScript<Text>("PanelQuit/Tittle");
            mQuitTipText = this.GetChildUIScript<Text>("PanelQuit/QuitTipText");

            mServerTittle.SetTextById(2042);
            mQuitTipText.SetTextById(2041);
            mQuitTittle.SetTextById(2044);

            mNeedHide = FindChildObj("SubPanelContainer/Image/List3");
            mServerField = this.GetChildUIScript<InputField>("SubPanelContainer/PanelServer/InputField");

            mBtnService = FindChildObj("SubPanelContainer/Btns/BtnService");
            mBtnQuit = FindChildObj("SubPanelContainer/Btns/BtnQuit");
            mBtnQuitGame = FindChildObj("SubPanelContainer/Btns/BtnQuitGame");
            mCancelOfQuit = FindChildObj("PanelQuit/BtnCancel");
            mSureOfQuit = FindChildObj("PanelQuit/BtnSure");
            mCancelOfQuit.GetChildUIScript<Text>("Text").SetTextById(57);
            mSureOfQuit.GetChildUIScript<Text>("Text").SetTextById(11010);
            mQuitPanel = FindChildObj("PanelQuit");

            mBtnCommit = FindChildObj("SubPanelContainer/PanelServer/BtnCommit");
            mBtnCommit.GetChildUIScript<Text>("Text").SetTextById(2043);
            mServerPanel = FindChildObj("SubPanelContainer/PanelServer");

            bg = FindChildObj("SubPanelContainer/Image");

            mBtnBackIconBack = FindChildObj("BtnBack/Back");
            mBtnBackIconHome = FindChildObj("BtnBack/Home");
            // Both back icons start hidden; OnShow turns on Back in a battle scene and Home
            // otherwise.
            mBtnBackIconBack.SetActive2(false);
            mBtnBackIconHome.SetActive2(false);

            mArrBtns[0] = FindChildObj("BtnsGrounp/Btns/BtnBase");
            mArrBtns[1] = FindChildObj("BtnsGrounp/Btns/BtnOperating");
            mArrBtns[2] = FindChildObj("BtnsGrounp/Btns/BtnView");
            mArrBtns[3] = FindChildObj("BtnsGrounp/Btns/BtnSound");
            mArrBtns[4] = FindChildObj("BtnsGrounp/Btns/BtnAccount");

            // Casting 1 + i skips NONE: i = 0 gives BASE (1) and i = 4 gives ACCOUNT (5).
            for (int i = 0; i < 5; i++)
            {
                mDicBtns.Add(mArrBtns[i], (ESystemSetPage)(1 + i));
                mDicBtnStateController.Add(mArrBtns[i], mArrBtns[i].GetComponent<BtnStateController1>());
            }
            onClickBtnsGrounp(mArrBtns[0],null);
            // Animations are only registered here; OnShow plays them and OnHide stops them, both
            // keyed on this panel.
            InitAnimation();
        }
        private void InitAnimation()
        {
            Vector3 startPos = Vector3.zero;
            // On iPhone X layouts the tab column ends at the configured horizontal offset instead
            // of at the origin.
            if (GameConfig.IsIphonex)
                startPos = new Vector3(GameConfig.IphonexOffsetX, 0, 0);

            UIPanelAnimationPrama tAnimationPrama = new UIPanelAnimationPrama();
            tAnimationPrama.Obj = this.FindChildObj("BtnsGrounp").transform;
            tAnimationPrama.TRANSPOSITION = true;
            // The tab column slides from x = -278 to startPos in 0.4 s, while its buttons fade in
            // over 0.2 s after a 0.2 s delay.
            tAnimationPrama.TransStartPos = new Vector3(-278, 0, 0);
            tAnimationPrama.TransEndPos = startPos;
            tAnimationPrama.TransCostTime = 0.4f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, tAnimationPrama);

            UIPanelAnimationPrama tAnimationPrama1 = new UIPanelAnimationPrama();
            tAnimationPrama1.Obj = this.FindChildObj("BtnsGrounp/Btns").transform;
            tAnimationPrama1.ALPHA = true;
            tAnimationPrama1.StartAlpha = 0f;
            tAnimationPrama1.EndAlpha = 1f;
            tAnimationPrama1.AlphaCostTime = 0.2f;
            tAnimationPrama1.AlphaDelayTime = 0.2f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, tAnimationPrama1);




            UIPanelAnimationPrama tAnimationPrama2 = new UIPanelAnimationPrama();
            Transform tPanelBaseSet = this.FindChildObj("SubPanelContainer/PanelBaseSet").transform;
            tAnimationPrama2.Obj = tPanelBaseSet;
            tAnimationPrama2.TRANSPOSITION = true;
            // The end point is the anchored position read now, at Init time, and the start is 275
            // units lower; for (0, 10, 0) the slide runs from (0, -265, 0) up to (0, 10, 0).
            Vector3 tRecoverPos = tPanelBaseSet.GetAnchoridPosition();
            tAnimationPrama2.TransStartPos = new Vector3(tRecoverPos.x, tRecoverPos.y - 275, tRecoverPos.z);
            tAnimationPrama2.TransEndPos = tRecoverPos;
            tAnimationPrama2.TransCostTime = 0.4f;
            tAnimationPrama2.ALPHA = true;
            tAnimationPrama2.StartAlpha = 0f;
            tAnimationPrama2.EndAlpha = 1f;
            tAnimationPrama2.AlphaCostTime = 0.2f;
            tAnimationPrama2.AlphaDelayTime = 0.2f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, tAnimationPrama2);


            // The shared bottom buttons only fade in, with the same 0.2 s timing, and do not move.
            UIPanelAnimationPrama tAnimationPrama3 = new UIPanelAnimationPrama();
            tAnimationPrama3.Obj = this.FindChildObj("SubPanelContainer/Btns").transform;
            tAnimationPrama3.ALPHA = true;
            tAnimationPrama3.StartAlpha = 0f;
            tAnimationPrama3.EndAlpha = 1f;
            tAnimationPrama3.AlphaCostTime = 0.2f;
            tAnimationPrama3.AlphaDelayTime = 0.2f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, tAnimationPrama3);

            
        }
        /// <summary>
        /// Binds each click handler once, and every handler returns true. OnShow later replaces the
        /// quit button binding made here: it clears that button's handlers and binds onClickQuit in
        /// battle or onClickQuitBtn otherwise.
        /// </summary>
        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnQuit).onPointerClick += onClickQuitBtn;
            UGUIClickHandler.Get(mBtnService).onPointerClick += onClickService;
            UGUIClickHandler.Get(mBtnQuitGame).onPointerClick += onClickQuitGameBtn;
            UGUIClickHandler.Get(mBtnUrl).onPointerClick += this.OnUrlBtnClick;

            UGUIClickHandler.Get(mCancelOfQuit).onPointerClick += onClickCancelBtn;
            UGUIClickHandler.Get(mSureOfQuit).onPointerClick += ClickSureOfQuit;

            UGUIClickHandler.Get(mBtnCommit).onPointerClick += onClickSureBtn;
            UGUIClickHandler.Get(mServerCloseBtn).onPointerClick += CloseServerPanel;
            for (int i = 0; i < 5; i++)
            {
                UGUIClickHandler.Get(mArrBtns[i]).onPointerClick += onClickBtnsGrounp;
            }
        }

        /// <summary>
        /// Confirm button of the quit dialog: loads the account scene, passing false.
        /// </summary>
        private bool ClickSureOfQuit(GameObject obj, PointerEventData data)
        {
            SimpleSingleton<GlobalFunction>.Instance.LoadAccountScene(false);
            return true;
        }

        private bool CloseServerPanel(GameObject obj, PointerEventData data)
        {
            mServerPanel.SetActive(false);
            return true;
        }

        private bool onClickCancelBtn(GameObject obj, PointerEventData data)
        {
            mQuitPanel.SetActive(false);
            return true;
        }

        /// <summary>
        /// Quit handler outside battle scenes, rebound by OnShow; it calls
        /// UIPanelManager.LogoutGame directly.
        /// </summary>
        private bool onClickQuitBtn(GameObject obj, PointerEventData data)
        {
            UIPanelManager.LogoutGame();
            return true;
        }
        private bool onClickQuitGameBtn(GameObject obj, PointerEventData data)
        {
            UIPanelManager.OnQuitGame();
            return true;
        }
        /// <summary>
        /// Sends a feedback request only when the input is not empty, but the tip and the closing
        /// of the server panel happen either way, so an empty submit still shows the same tip.
        /// </summary>
        private bool onClickSureBtn(GameObject obj, PointerEventData data)
        {
            string str = mServerField.text;
            if (str != string.Empty)
            {
                InappFeedbackReq feedbackReq = new InappFeedbackReq();
                feedbackReq.msg = str;
                //发送client to server
                NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.INAPP_FEEDBACK_REQ, E_NetZoneCmd.INAPP_FEEDBACK_RSP, feedbackReq);
            }
            UIPanelManager.ShowTipsWithText(2048.GetStringById());
            mServerPanel.SetActive(false);
            return true;
        }

        /// <summary>
        /// Maps the clicked button to a page, or to BASE if it is unknown. Clicking the tab already
        /// shown does nothing, not even a highlight refresh.
        /// </summary>
        private bool onClickBtnsGrounp(GameObject obj, PointerEventData data)
        {
            ESystemSetPage p = mDicBtns.ContainsKey(obj) ? mDicBtns[obj] : ESystemSetPage.BASE;
            if (p == curPage)
                return true;
            changePanel(p);
            updateBtnsState(obj);
            return true;
        }
        /// <summary>
        /// Order matters here. The old sub-panel's OnHide runs before curPage changes: it
        /// deactivates that panel, sends SystemSetModel its change message if isChange was set, and
        /// removes its events. The new sub-panel's onShow then clears isChange and activates it.
        /// There is no same-page check here, so calling this with the current page hides and
        /// reshows that sub-panel.
        /// </summary>
        private void changePanel(ESystemSetPage p)
        {
            if (mCurShow != null)
                mCurShow.OnHide();
            this.curPage = p;

            switch (this.curPage)
            {
                // BASE is the only page that shows the service, URL and quit buttons, through
                // SetBtnGameState(true, true).
                case ESystemSetPage.BASE:
                    if (mBaseSet == null)
                        mBaseSet = new PanelBaseSet(FindChildObj("SubPanelContainer/PanelBaseSet"));
                    mCurShow = mBaseSet;
                    this.bg.SetActive(true);
                    mNeedHide.SetActive(false);
                    SetBtnGameState(true, true);

                    break;
                case ESystemSetPage.OPERATING:
                    if (mOperatingSet == null)
                        mOperatingSet = new PanelOperatingSet(FindChildObj("SubPanelContainer/PanelOperatingSet"));
                    mCurShow = mOperatingSet;
                    // OPERATING hides the background image and leaves mNeedHide in whatever state
                    // the previous page set.
                    this.bg.SetActive(false);
                    SetBtnGameState(false);
                    break;
                case ESystemSetPage.VIEW:
                    if (mViewSet == null)
                        mViewSet = new PanelViewSet(FindChildObj("SubPanelContainer/PanelViewSet"));
                    mCurShow = mViewSet;
                    this.bg.SetActive(true);
                    mNeedHide.SetActive(true);
               
                    SetBtnGameState(false);
                    break;
                case ESystemSetPage.SOUND:
                    if (mSoundSet == null)
                        mSoundSet = new PanelSoundSet(FindChildObj("SubPanelContainer/PanelSoundSet"));
                    mCurShow = mSoundSet;
                    this.bg.SetActive(true);
                    mNeedHide.SetActive(true);
                    SetBtnGameState(false);
                    break;

                case ESystemSetPage.ACCOUNT:
                    if (mAccountView == null)
                        mAccountView = new PanelSetAccountView(FindChildObj("SubPanelContainer/PanelAccount"));
                    mCurShow = mAccountView;
                    this.bg.SetActive(true);
                    mNeedHide.SetActive(false);
                    SetBtnGameState(false);
                    break;
            }
            // For a page without a case, such as NONE, mCurShow still holds the sub-panel hidden
            // above, and that sub-panel is shown again.
            if (mCurShow != null)
                mCurShow.onShow();
        }

        /// <summary>
        /// Does nothing in a battle scene, where OnShow sets these buttons itself. Otherwise, for
        /// BASE on the Steam UI, service is off and URL, quit and quit game are on. For any other
        /// page on the Steam UI all four are off. Off the Steam UI the quit game button is always
        /// off.
        /// </summary>
        private void SetBtnGameState(bool showBtn, bool isShowQuite = false)
        {
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInBattleScene())
                return;

            mBtnService.SetActive2(showBtn);
            mBtnUrl.SetActive(showBtn);
            mBtnQuit.SetActive2(isShowQuite);
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
            {
                mBtnService.SetActive2(false);

                mBtnQuitGame.SetActive2(isShowQuite);
            }
            else
            {
                mBtnQuitGame.SetActive2(false);
            }
        }
        /// <summary>
        /// Sets PRESSED on the controller of obj and NORMAL on every other one, skipping null keys;
        /// passing null, or an object that is not a tab, leaves all tabs NORMAL.
        /// </summary>
        private void updateBtnsState(GameObject obj)
        {
            List<KeyValuePair<GameObject, BtnStateController1>> tmpList = mDicBtnStateController.GetList();
            for (int i = 0; i < tmpList.Count; i++)
            {
                KeyValuePair<GameObject, BtnStateController1> tmpItem = tmpList[i];
                if (null != tmpItem.Key)
                {
                    if (tmpItem.Key.Equals(obj))
                    {
                        mDicBtnStateController[tmpItem.Key].SetState(BtnStateController1.E_BtnState.PRESSED);
                    }
                    else
                    {
                        mDicBtnStateController[tmpItem.Key].SetState(BtnStateController1.E_BtnState.NORMAL);
                    }
                }

            }
        }


        private bool onClickBack(GameObject obj, PointerEventData data)
        {
            UIPanelManager.BackPanel();
            return true;
        }


        /// <summary>
        /// Quit handler bound by OnShow in battle scenes; dispatches the battle main-menu command
        /// with a null payload.
        /// </summary>
        private bool onClickQuit(GameObject obj, PointerEventData data)
        {
            PanelEvents.notifier.DispatchCmd("PANEL_OPEN_BATTLE_MAINMENU", null);
            return true;
        }

        /// <summary>
        /// Opens the SDK FAQ view with one parameter: under GameConfig.MetaKey, the player's
        /// GetNowMoney(9002) amount formatted with ToString.
        /// </summary>
        private bool onClickService(GameObject obj, PointerEventData data)
        {
            var tPararm = new Dictionary<string, object>();
            tPararm.Add(GameConfig.MetaKey, SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(9002).ToString());
            SdkMgr.Ins.ShowFAQs(tPararm);

            return true;
        }

        
        /// <summary>
        /// Returning to this panel reruns OnShow, so the tab selection, back icon and quit binding
        /// are reset as on first show.
        /// </summary>
        public override void OnBack()
        {
            OnShow() ;
        }

        /// <summary>
        /// Removes click handlers, disposes the tab state controllers, calls OnDestory on the base,
        /// operating, sound and view sub-panels and drops them, then clears the remaining fields.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(mBtnQuit).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnService).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnUrl).RemoveAllHandler(true);
            List<KeyValuePair<GameObject, BtnStateController1>> tmpList = mDicBtnStateController.GetList();
            for (int i = 0; i < tmpList.Count; i++)
            {
                KeyValuePair<GameObject, BtnStateController1> tmpitem = tmpList[i];
                if (null != tmpitem.Value)
                {
                    tmpitem.Value.Dispose();
                }
            }
            for (int i = 0; i < 5; i++)
                UGUIClickHandler.Get(mArrBtns[i]).RemoveAllHandler(true);

            if (mBaseSet != null)
            {
                mBaseSet.OnDestory();
                mBaseSet = null;
            }
            if (mOperatingSet != null)
            {
                mOperatingSet.OnDestory();
                mOperatingSet = null;
            }
            if(mSoundSet!=null)
            {                
                mSoundSet.OnDestory();
                mSoundSet = null;
            }
            if (mViewSet != null)
            {
                mViewSet.OnDestory();
                mViewSet = null;
            }
            mBtnService = null;
            mBtnUrl = null;
            mBtnQuit = null;
            mArrBtns = null;
            mDicBtns = null;
            mDicBtnStateController = null;
            mCurShow = null;
            bg = null;
            mBtnServiceText = null;
            mBtnQuitText = null;
            mBtnUrlText = null;
            mBtnQuitGameText = null;
            mNeedHide = null;
            mCancelOfQuit = null;
            mSureOfQuit = null;
            mQuitPanel = null;
            mServerPanel = null;
            mServerTittle = null;
            mServerCloseBtn = null;
            mQuitTipText = null;
            mQuitTittle = null;
            mBtnCommit = null;
            mServerField = null;
            mBtnBackIconBack = null;
            mBtnBackIconHome = null;
        }

        /// <summary>
        /// Re-enables the skill input that OnShow disabled, stops the entry animations and hides
        /// the current sub-panel, which sends its change message if needed; curPage and mCurShow
        /// are kept.
        /// </summary>
        public override void OnHide()
        {
            InputHelper.CanUseSkill = true;
            SimpleSingleton<UIPanelAnimation>.Instance.StopAnimation(this);
            if (mCurShow != null) mCurShow.OnHide();
            UIGlobalFunction.Instance.RemoveUpdateNetState();
        }
        /// <summary>
        /// Blocks skill input while open, plays the entry animations and records this panel as the
        /// current login-scene state. It then sets up the tabs and bottom buttons differently for
        /// battle and non-battle scenes.
        /// </summary>
        public override void OnShow()
        {
            InputHelper.CanUseSkill = false;
            SimpleSingleton<UIPanelAnimation>.Instance.Play(this);
            SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.SYSTEM_SETTING_VIEW;
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInBattleScene())
            {
                // In battle the panel moves to the end of its parent's children so it draws on
                // top. BASE is shown and then hidden again before OPERATING, so mBaseSet exists
                // and OPERATING is the visible page.
                m_tran.SetAsLastSibling();
                changePanel(ESystemSetPage.BASE);
                changePanel(ESystemSetPage.OPERATING);
                // The BASE and ACCOUNT tabs are hidden in battle, leaving OPERATING, VIEW and
                // SOUND.
                mArrBtns[0].SetActive2(false);
                mArrBtns[4].SetActive2(false);
                if (mOperatingSet != null)
                {
                    mOperatingSet.ActiveInBattle(false);
                }
                // The highlight is set here because changePanel does not touch tab states.
                updateBtnsState(mArrBtns[1]);
                mBtnBackIconBack.SetActive2(true);
                mBtnQuitText.SetTextById(2040);
                // Clearing first keeps repeated OnShow calls from stacking handlers on the quit
                // button.
                UGUIClickHandler.Get(mBtnQuit).RemoveAllHandler(true);
                UGUIClickHandler.Get(mBtnQuit).onPointerClick += onClickQuit;
                mBtnQuit.SetActive2(false);

                // The quit button appears only when CurSceneModeType is 1. Its first appearance
                // moves it to local (0.4, 115) with z unchanged, and ismove stops the move from
                // repeating.
                if (SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType == 1)
                {
                    mBtnQuit.SetActive2(true);
                    if (!ismove)
                    {
                        Vector3 quitPos = mBtnQuit.transform.localPosition;
                        quitPos.x = 0.4f;
                        quitPos.y = 115.0f;
                        mBtnQuit.transform.localPosition = quitPos;
                        ismove = true;
                    }
                }
                // SetBtnGameState returns early in a battle scene, so service and URL are hidden
                // here instead.
                mBtnService.SetActive2(false);
                mBtnUrl.SetActive(false);
            }
            else {
                // Outside battle the panel goes first among its parent's children, drawn beneath
                // its siblings; BASE is selected and both tabs hidden in battle come back.
                m_tran.SetAsFirstSibling();
                changePanel(ESystemSetPage.BASE);
                mArrBtns[0].SetActive2(true);
                mArrBtns[4].SetActive2(true);
                if (mOperatingSet != null)
                {
                    mOperatingSet.ActiveInBattle(true);
                }
                mBtnBackIconHome.SetActive2(true);
                updateBtnsState(mArrBtns[0]);
                UGUIClickHandler.Get(mBtnQuit).RemoveAllHandler(true);
                UGUIClickHandler.Get(mBtnQuit).onPointerClick += onClickQuitBtn;
                // The quit label changes by scene: text id 2040 in battle, 2044 here.
                mBtnQuitText.SetTextById(2044);
            }
        }

        public override void Update() { }

        public override int GetPanelID()
        {
            return (int)EPanelType.PANEL_SYSTEM_SETTING;
        }

        /// <summary>
        /// Opens mNoteContent only when it is neither null nor empty.
        /// </summary>
        private bool OnUrlBtnClick(GameObject obj, PointerEventData data)
        {
            if (!string.IsNullOrEmpty(mNoteContent) && !string.IsNullOrEmpty(mNoteContent))
                Application.OpenURL(mNoteContent);
            return true;
        }
        /// <summary>
        /// Clears click handlers on the quit, service, URL and quit-game buttons and on all five
        /// tabs; Dispose calls it before releasing those references.
        /// </summary>
        private void RemoveEvents()
        {
            UGUIClickHandler.Get(mBtnQuit).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnService).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnUrl).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnQuitGame).RemoveAllHandler(true);
            for (int i = 0; i < 5; i++)
                UGUIClickHandler.Get(mArrBtns[i]).RemoveAllHandler(true);

            UGUIClickHandler.Get(mCancelOfQuit).onPointerClick += onClickCancelBtn;
            UGUIClickHandler.Get(mSureOfQuit).onPointerClick += ClickSureOfQuit;

            UGUIClickHandler.Get(mBtnCommit).onPointerClick += onClickSureBtn;
            UGUIClickHandler.Get(mServerCloseBtn).onPointerClick += CloseServerPanel;
        }

        #region Dispose 方法

        /// <summary>
        /// Guard for this class's Dispose: the first call runs the body, and later calls return at
        /// once.
        /// </summary>
        private bool mDisposed = false;

        public override void Dispose()
        {
            if (!mDisposed)
                mDisposed = true;
            else
                return;

            base.Dispose();

            // RemoveEvents reads the button fields, so it has to run before they are released
            // below.
            RemoveEvents();

            if (mBaseSet != null)
            {
                mBaseSet = mBaseSet.TryDispose();
            }
            if (mOperatingSet != null)
            {
                mOperatingSet = mOperatingSet.TryDispose();
            }
            if (mSoundSet != null)
            {
                mSoundSet = mSoundSet.TryDispose();
            }
            if (mViewSet != null)
            {
                mViewSet = mViewSet.TryDispose();
            }


            mBtnService = mBtnService.TryDispose();
            mBtnUrl = mBtnUrl.TryDispose();
            mBtnQuit = mBtnQuit.TryDispose();
            mBtnQuitGame = mBtnQuitGame.TryDispose();
            mArrBtns = mArrBtns.TryDispose();
            mDicBtns = mDicBtns.TryDispose();
            mDicBtnStateController = mDicBtnStateController.TryDispose();
            // mCurShow refers to one of the sub-panels handled above, or is null;
            // BaseSystemSetSubPanel.Dispose returns at once on a second call.
            mCurShow = mCurShow.TryDispose();
            bg = bg.TryDispose();
            mBtnServiceText = mBtnServiceText.TryDispose();
            mBtnQuitText = mBtnQuitText.TryDispose();
            mBtnUrlText = mBtnUrlText.TryDispose();
            mBtnQuitGameText = mBtnQuitGameText.TryDispose();
            mNeedHide = mNeedHide.TryDispose();
            mCancelOfQuit = mCancelOfQuit.TryDispose();
            mSureOfQuit = mSureOfQuit.TryDispose();
            mQuitPanel = mQuitPanel.TryDispose();
            mServerPanel = mServerPanel.TryDispose();
            mServerTittle = mServerTittle.TryDispose();
            mServerCloseBtn = mServerCloseBtn.TryDispose();
            mQuitTipText = mQuitTipText.TryDispose();
            mQuitTittle = mQuitTittle.TryDispose();
            mBtnCommit = mBtnCommit.TryDispose();
            mServerField = mServerField.TryDispose();
            mBtnBackIconBack = mBtnBackIconBack.TryDispose();
            mBtnBackIconHome = mBtnBackIconHome.TryDispose();
        }

        #endregion 

    }

}
