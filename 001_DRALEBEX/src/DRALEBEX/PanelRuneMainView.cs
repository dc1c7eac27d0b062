/*
 * Drives a content panel that switches between a rune sub-page and a rune-cards sub-page, both
 * built over child objects in Init and tracked through mCurPage. The constructor registers two
 * affiliated panels, a top view and a bottom button bar. Whenever the shown sub-page changes,
 * SetTopViewParam re-sends the top-view parameters, with 1 for the cards page and 0 otherwise.
 * Init must run before InitEvent and OnShow, since those use the buttons and sub-pages it finds.
 * Server responses reach the rune sub-page only while it is open, Update forwards frames to the
 * current sub-page while it is open, and Dispose runs once.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using DRALEBEX;
using proto;

namespace DRALEBEX 
{
	public class PanelRuneMainView : BasePanel {
        
        GameObject mBtnCard;
        GameObject mBtnHelp;
        GameObject mCurPageObj;
        /// <summary>
        /// Maps button objects to their state controllers; SetBtnState walks it to press one button
        /// and reset the rest, and Dispose releases it.
        /// </summary>
        XDictionary<GameObject,BtnStateController1> mBtn2BtsStater = new XDictionary<GameObject,BtnStateController1>();
        GameObject mRunePageView;    
        GameObject mCardPageView;
        GameObject mCardBtnRedPointer;
        //当前显示的子界面
        int mCurPageType = PageType.RUNE ;

        /// <summary>
        /// The sub-page currently shown, which is mRuneSubPage or mRuneCards once set and null
        /// after OnHide; reference comparisons with mRuneCards pick the top-view parameter in
        /// OnBack and ShowRuneSubPageView.
        /// </summary>
        BasePanelSubPageView mCurPage = null;
        //父节点界面
        private PanelRunePageView mRuneSubPage;
        private PanelRuneCards mRuneCards;
        BtnStateController1 mBtnCardStaterController;

        /// <summary>
        /// The top view's param starts at 0 and localUISibling at 4, the same values
        /// SetTopViewParam later sends while the rune sub-page is current.
        /// </summary>
        public PanelRuneMainView()
		{  	
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_RUNE_PATH);

              //第一次打开界面需要同时打开topView
            AffiliatedPanelParam topView = new AffiliatedPanelParam();
            topView.ModelId = 59;
            topView.PanelName = "PanelTopView";
            OpenTopViewParam param = UIPanelManager.GetTopViewParam( 30401, 25);
            param.parentPanel = this;
            param.param = 0;
            param.localUISibling = 4;
            topView.Params = param;
            AddAffiliatedPanel(topView);

            AffiliatedPanelParam mainBtnsView = new AffiliatedPanelParam();
            mainBtnsView.ModelId = 18;
            mainBtnsView.PanelName = "PanelMainSceneBottomBtnsView";
            mainBtnsView.IntParam = 2;
            AddAffiliatedPanel(mainBtnsView);
              
		}

        /// <summary>
        /// Rebuilds the same top-view parameters as the constructor but broadcasts them through the
        /// REFRESH_PANEL_TOP_OPEN command instead of adding a panel; callers pass 1 while the cards
        /// page is current and 0 otherwise.
        /// </summary>
        private void SetTopViewParam(int prams = 0)
        {
            OpenTopViewParam param = UIPanelManager.GetTopViewParam( 30401, 25);
            param.parentPanel = this;
            param.param = prams;
            param.localUISibling = 4;

            PanelEvents.notifier.DispatchCmd("REFRESH_PANEL_TOP_OPEN", param);
        }
		#region 构造Dom结构的UI界面

        public override void Init()
        {
            // mBtnCard must be found first, since its controller and its Red child are read from
            // it on the next lines.
            mBtnCard = FindChildObj("PanelBtnContains/ButtonCard");
            mBtnCardStaterController = mBtnCard.GetComponent<BtnStateController1>();
            mBtnHelp = FindChildObj("BtnHelp");
            mCardBtnRedPointer = mBtnCard.FindChildObj("Red");
            //初始化界面,初始化组件等信息
            GameObject LevelUpSubView = FindChildObj("LevelUpSubView");
            GameObject StageChangedNoteView = FindChildObj("StageChangedNoteView");
            // Both sub-pages are created and initialised once here; later calls only show or hide
            // them.
            mRuneSubPage = new PanelRunePageView(LevelUpSubView, StageChangedNoteView,FindChildObj("PanelBtnContains"),this);
            mRuneSubPage.Init();

            GameObject refreshAttributeView = FindChildObj("PanelHeroCards");
            mRuneCards = new PanelRuneCards(refreshAttributeView, this);
            mRuneCards.Init();

            SetInitText();
            InitAnimation();
        }

        /// <summary>
        /// Registers a slide of the button container from x = -278 to its resting position over 0.4
        /// seconds; OnShow plays it and OnHide stops it.
        /// </summary>
        void InitAnimation()
        {
            UIPanelAnimationPrama animationPrama = new UIPanelAnimationPrama();
            animationPrama.Obj = FindChildObj("PanelBtnContains").transform;
            animationPrama.TRANSPOSITION = true;
            animationPrama.TransStartPos = new Vector3(-278, 0, 0);
            animationPrama.TransEndPos = Vector3.zero;
            animationPrama.TransCostTime = 0.4f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, animationPrama);
        }
		#endregion

		#region 初始化界面事件
		/// <summary>
		/// Only the card and help buttons get click handlers; both handlers return true.
		/// </summary>
		public override void InitEvent()
		{
            UGUIClickHandler.Get(mBtnCard).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mBtnHelp).onPointerClick += ShowHelpView;
		}

        void SetInitText()
        {
            Text pageTypeBtn1 = GetChildUIScript<Text>("PanelBtnContains/ButtonRunLevelUp/Text");
            pageTypeBtn1.SetTextById(602);

            Text pageTypeBtn3 = GetChildUIScript<Text>("PanelBtnContains/ButtonCard/Text");
            pageTypeBtn3.SetTextById(73);
        }

        public override void OnDestroy()
        {
            UGUIClickHandler.Get(mBtnCard).RemoveAllHandler(true);
        }
		#endregion

		#region 界面管理方法
		/// <summary>
		/// Clearing mCurPage after hiding it stops Update from driving a hidden page until OnShow
		/// sets it again.
		/// </summary>
		public override void OnHide()
		{
            SimpleSingleton<UIPanelAnimation>.Instance.StopAnimation(this);
            if (mCurPage != null)
            {
                mCurPage.OnHide();
                mCurPage = null;
            }
         }

        /// <summary>
        /// Re-sends the top-view parameter for the current sub-page, 1 for cards and 0 otherwise;
        /// if the rune sub-page has its refresh view open, the bottom button bar is hidden.
        /// </summary>
        public override void OnBack()
        {
            int param = (mCurPage == mRuneCards) ? 1 : 0;

            SetTopViewParam(param);

            if (mRuneSubPage != null && mRuneSubPage.isOpen && mRuneSubPage.IsRefreshViewOpen())
            {
                UIPanelManager.HidePanelByName("PanelMainSceneBottomBtnsView",true);
            }
        }

		/// <summary>
		/// m_params[0] must hold a boxed int. A value of 5 opens straight into the cards page
		/// through the same path as a card-button click, and any other value shows the rune
		/// sub-page.
		/// </summary>
		public override void OnShow()
		{
            SimpleSingleton<UIPanelAnimation>.Instance.Play(this);
            int init = (int)m_params[0];
            UpdatePageBtnsRed();
            //这里需要特殊处理假如是召唤进去的
            if (init == 5)
            {
                OnClickBtn(mBtnCard, null);
            }
            else
            {
                mCurPage = mRuneSubPage;
                mCurPage.OnShow();
                if (mCurPage == mRuneCards)//当前界面为选卡界面
                {
                    SetTopViewParam(1);
                }
            }
        }

        //神符状态变化的时候操作
        public void SetCurPageRuneSubPage()
        {
            if (mCurPage != mRuneSubPage)
            {
                mCurPage = mRuneSubPage;
            }
        }

		#endregion

		#region 父界面管理方法

        /// <summary>
        /// The red-marker refresh runs even when the rune sub-page is closed and the response is
        /// not forwarded.
        /// </summary>
        public void OnLevelUpSuccess(RuneV3LevelUpRsp Rsp)
        {
            if (mRuneSubPage != null && mRuneSubPage.isOpen)
            {
                mRuneSubPage.OnLevelUpSuccess(Rsp);
            }
            UpdatePageBtnsRed();
        }

        /// <summary>
        /// The card button's red marker is switched off on every call, then the rune sub-page
        /// updates its own page-button state.
        /// </summary>
        private void UpdatePageBtnsRed()
        {
            mCardBtnRedPointer.SetActive2(false);
            if (mRuneSubPage != null)
            {
                mRuneSubPage.UpdatePageBtnState();
            }
        }

        public void RefreshSuccess(RuneV3RefreshSuperRuneRsp Rsp)
        {
            if (mRuneSubPage != null && mRuneSubPage.isOpen)
            {
                mRuneSubPage.RefreshSuccess(Rsp);
            }
        }

        public void DisposeNewRuneAttributeRsp(RuneV3UseOrDiscardNewSuperRuneRsp Rsp)
        {
            if (mRuneSubPage != null && mRuneSubPage.isOpen)
            {
                mRuneSubPage.DisposeNewRuneAttributeRsp(Rsp);
            }
        }

        public void OnBuyRunePageRsp()
        {

        }
        /// <summary>
        /// Returns 25, the same number passed as the second argument to GetTopViewParam in the
        /// constructor and in SetTopViewParam.
        /// </summary>
        public override int GetPanelID()
        {
            return 25;
        }

        /// <summary>
        /// 更新自系统提供
        /// </summary>
        public override void Update()
        {
            if (mCurPage != null && mCurPage.isOpen)
            {
                mCurPage.Update();
            }
        }

        //显示隐藏界面功能
        public void SetBtnHelp(bool showBtnHelp)
        {
            mBtnHelp.SetActive2(showBtnHelp);
        }

        public void OnBuyCardSuccess()
        {
        }
		#endregion

		#region 界面事件响应函数
        /// <summary>
        /// Switches to the cards page by pressing the card button, hiding the rune sub-page and the
        /// help button, sending top-view 1 and showing the cards page. The sender and event data
        /// are ignored, so OnShow can call it with null data.
        /// </summary>
        private bool OnClickBtn( GameObject obj, PointerEventData data)
        {
            mBtnCardStaterController.SetState(BtnStateController1.E_BtnState.PRESSED);
            mRuneSubPage.OnHide();
            mBtnHelp.SetActive2(false);
            mCurPage = mRuneCards;
            SetTopViewParam(1);
            mCurPage.OnShow(); 
            return true;
        }

        /// <summary>
        /// Resets the card button and hides the cards page. It does not show the rune sub-page or
        /// change mCurPage, and it sends top-view 0 only when cards were current.
        /// </summary>
        public void ShowRuneSubPageView()
        {
            mBtnCardStaterController.SetState(BtnStateController1.E_BtnState.NORMAL);
            if (mCurPage == mRuneCards)
            {
                SetTopViewParam(0);
            }
            mRuneCards.OnHide();
        }

        /// <summary>
        /// Tips show only while the rune sub-page is open; the first string gets line breaks added
        /// and the second is passed unchanged.
        /// </summary>
        bool ShowHelpView(GameObject obj, PointerEventData data)
        {
            if (mRuneSubPage.isOpen)
            {
                string content = ExtensionMethods.GetStringById(9097);
                string testText = ExtensionMethods.GetStringById(9098);
                content = UIGlobalFunction.Instance.AddLineBreaks(content);
                UIPanelManager.ShowTipsWithScrollText(new object[] { content, testText});
            }
            
            return true;
        }

        public GameObject GetRefreshViewObj()
        {
            return FindChildObj("RefreshAtttributeSubView");
           
        }
		#endregion

		#region 父子界面外漏接口
        public override string GetAdditionalDesc()
        {
            return base.GetAdditionalDesc();
        }

        /// <summary>
        /// Stores the hero name as the additional description that GetAdditionalDesc returns
        /// through the base class.
        /// </summary>
        public void SetGuideNoteParam(string heroName)
        {
            base.SetAdditionalDesc(heroName);
        }
		#endregion

        //设置底吗按钮的状态
        void SetBtnState(GameObject obj)
        {
            // Each key is compared with obj, so the matching button is set PRESSED and every other
            // one NORMAL; because dictionary keys are distinct, at most one stays pressed.
            List<KeyValuePair<GameObject, BtnStateController1>> items = mBtn2BtsStater.GetList();
            for (int i = 0; i < items.Count; ++i)
            {
                var item = items[i];
                //如果是当前按下的按钮
                if (item.Key.Equals(obj))
                {
                    mBtn2BtsStater[item.Key].SetState(BtnStateController1.E_BtnState.PRESSED);
                }
                else//如果是不是当前按下的
                {
                    mBtn2BtsStater[item.Key].SetState(BtnStateController1.E_BtnState.NORMAL);
                }
            }

        }

        private class PageType
        {
            public const int RUNE = 0;
            public const int CARD = 1;
            public const int RUNE_BOX = 2;
        }

		#region dispose

        private void RemoveEvents()
        {
            UGUIClickHandler.Get(mBtnCard).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnHelp).RemoveAllHandler(true);
        }

        private bool mDisposed = false;
		/// <summary>
		/// The mDisposed flag makes repeat calls return at once, so handlers are removed and fields
		/// released a single time; each TryDispose result is written back into its field.
		/// </summary>
		public override void Dispose()
		{
            if (mDisposed)
                return;
            mDisposed = true;

            base.Dispose();
            RemoveEvents();

            mBtnCard = mBtnCard.TryDispose();
            mBtnHelp = mBtnHelp.TryDispose();
            mBtn2BtsStater = mBtn2BtsStater.TryDispose();
        }


		#endregion
	}
}
