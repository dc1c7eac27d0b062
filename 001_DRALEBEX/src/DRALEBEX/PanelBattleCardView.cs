/*
 * Shows a battle-pass panel with two tabs, Home and Challenges, each backed by a sub-page view.
 * The constructor picks the prefab by season id, attaches a top bar panel and refreshes
 * BattleCardModel. Init then binds child components, creates the sub-pages and fills the season
 * texts. On each show, the tab scroller calls OnTabItemInit for its items, which are cached as
 * TabData keyed by GameObject instance id, and tab 0 is selected. Clicking a tab hides the
 * previous sub-page and shows the new one, and mCurObjInsId records the selected tab's instance
 * id, with 0 meaning none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TBL;
using dataconfig;
using X_BattlePass = TBL.X_BattlePass;

namespace DRALEBEX
{
    public class PanelBattleCardView : BasePanel
    {
        /// <summary>
        /// Values double as indexes into m_TabViews and as scroller item indexes, and Count equals
        /// the number of real tabs.
        /// </summary>
        public enum BattleCardTabType
        {
            Home,
            Challenges,
            Count
        }

        /// <summary>
        /// Holds cached handles for one tab item, built once per GameObject. Its Index links the
        /// item to its sub-page.
        /// </summary>
        class TabData
        {
            public GameObject ObjSelect;
            public GameObject ObjRed;
            public Text       TxtName;
            public Text       TxtName2;
            public GameObject GameObj;
            public Func<bool> CheckAction;
            public int        Index;

            public TabData(GameObject pGo)
            {
                GameObj         = pGo;
                ObjSelect       = pGo.FindChildObj("ImgSelect");
                ObjRed          = pGo.FindChildObj("ImgRed");
                TxtName         = pGo.GetChildUIScript<Text>("TxtName");
                TxtName2        = pGo.GetChildUIScript<Text>("TxtName2");
            }

            public void SetContent(int pId)
            {
                // Both texts get the same string id, so selecting a tab only swaps which text
                // object is visible.
                TxtName.SetTextById(pId);
                TxtName2.SetTextById(pId);
            }

            public void Select(bool pSelect)
            {
                // While a tab is selected, TxtName and the selection mark are visible; otherwise
                // only TxtName2 is.
                ObjSelect.SetActive2(pSelect);
                TxtName.gameObject.SetActive2(pSelect);
                TxtName2.gameObject.SetActive2(!pSelect);
            }

            public void CheckRed()
            {
                // The red dot is left unchanged when CheckAction is null, which GetRedCheckById
                // returns for unknown tab types.
                if (null != CheckAction)
                {
                    ObjRed.SetActive2(CheckAction());
                }
            }
        }

        /// <summary>
        /// Indexed by BattleCardTabType, with two slots matching Home and Challenges.
        /// </summary>
        private BasePanelSubPageView[]                  m_TabViews = new BasePanelSubPageView[2];
        /// <summary>
        /// Keyed by the tab GameObject's instance id, so an item reused by the scroller keeps one
        /// TabData.
        /// </summary>
        private Dictionary<int, TabData>                m_TabDatas = new Dictionary<int, TabData>();
        private UIGlobalFunction                mUIglobalFunction = UIGlobalFunction.Instance;
        
        private UIMultiScroller                         m_MultScrller;
        private GameObject                              mObjHomeView;
        private GameObject                              mObjChangeView;
        private GameObject                              mBtnHelp;
        private Text                                    m_TxtSeasonName;
        private Text                                    m_TxtSeason;
        private Text                                    m_TxtDay;
        private Text                                    m_TxtDays;
        /// <summary>
        /// Instance id of the selected tab, where 0 means none. OnHide resets it.
        /// </summary>
        private int                                     mCurObjInsId;
        private Image                                   image1;
        private Image                                   image2;
        private Image                                   image3;
        private Image                                   image4;
        private Image                                   image9;
        /// <summary>
        /// The current battle pass, read once in InitLanguage.
        /// </summary>
        private X_BattlePass.Data.Values                bplist;


        public PanelBattleCardView()
        {
            panelType = EPanelType.Content;
            // Season 2 has its own prefab, and every other season uses the other path.
            if (BattleCardModel.Instance.Seasonid == 2)
            {
                SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BATTLECARD_PATH2);
            }
            else
            {
                SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BATTLECARD_PATH3);
            }
            

            // The top bar is attached as an affiliated panel with this panel set as its parent.
            AffiliatedPanelParam param = new AffiliatedPanelParam();
            param.ModelId = 59; //顶部预制体分组
            param.PanelName = "PanelTopView";
            OpenTopViewParam paramTop = UIPanelManager.GetTopViewParam(250101, 60,0,0,null); 
            paramTop.parentPanel = this;
            paramTop.localUISibling = int.MaxValue;
            param.Params = paramTop;
            AddAffiliatedPanel(param);

            // Runs in the constructor, before Init reads the current battle pass in InitLanguage.
            BattleCardModel.Instance.Refresh();
        }

        public override void Init()
        {
            // The order matters: InitTabViews needs the view objects found by InitComponent, and
            // InitLanguage needs the text components.
            InitComponent();
            InitTabViews();
            InitLanguage();
        }

        public override int GetPanelID()
        {
            return 60;
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnHelp).onPointerClick += OnClickPoint;
        }
       
        public override void OnBack()
        {
            OnShow();
        }

        public override void OnDestroy()
        {
            
        }

        public override void OnHide()
        {
            // Clearing the selection here lets the next OnShow pass through OnClickTab instead of
            // returning early as if tab 0 were already selected.
            mCurObjInsId = 0;
            for (int i = 0; i < m_TabViews.Length; i++)
            {
                if (null != m_TabViews[i])
                {
                    m_TabViews[i].OnHide();
                }
            }
        }

        public override void OnShow()
        {         
            // OnTabItemInit is the item callback. SelectTab(0) then finds tabs only among the
            // entries it has added to m_TabDatas.
            m_MultScrller.CreateScroll(2, 6, OnTabItemInit);
            SelectTab(0);
        }

        public override void Update()
        {

        }

        bool mDisposed;
        public override void Dispose()
        {
            if (mDisposed)
                return;
            // The flag is set before the teardown so that a second call returns at once.
            mDisposed = true;

            base.Dispose();
            // Click handlers are removed while mBtnHelp is still referenced, because the field is
            // cleared below.
            UGUIClickHandler.Get(mBtnHelp).RemoveAllHandler(true);
            m_TabViews = null;
            m_TabDatas = null;
            m_MultScrller.TryDispose();
            mObjHomeView.TryDispose();
            mObjChangeView.TryDispose();
            mBtnHelp.TryDispose();
            m_TxtSeasonName.TryDispose();
            m_TxtSeason.TryDispose();
            m_TxtDay.TryDispose();
            m_TxtDays.TryDispose();

            m_MultScrller = null;
            mObjHomeView = null;
            mObjChangeView = null;
            mBtnHelp = null;
            m_TxtSeasonName = null;
            m_TxtSeason = null;
            m_TxtDay = null;
            m_TxtDays = null;
        }

        #region Private
        private void InitComponent()
        {
            m_MultScrller    = this.GetChildUIScript<UIMultiScroller>("ContentRoot/UpRoot/TabList");
            mObjHomeView     = this.FindChildObj("ContentRoot/DownInfoRoot/HomeView");
            mObjChangeView   = this.FindChildObj("ContentRoot/DownInfoRoot/ChallengesView");
            mBtnHelp         = this.FindChildObj("ContentRoot/UpRoot/BtnHelp");
            m_TxtSeasonName  = this.GetChildUIScript<Text>("ContentRoot/UpRoot/TxtSeasonName");
            m_TxtSeason      = this.GetChildUIScript<Text>("ContentRoot/UpRoot/TxtSeason");
            m_TxtDay         = this.GetChildUIScript<Text>("ContentRoot/UpRoot/TxtDay");
            m_TxtDays        = this.GetChildUIScript<Text>("ContentRoot/UpRoot/TxtDays");

            // Each season text falls back to a path under BgRoot/ImgBattleCard when it is not
            // found under UpRoot.
            if (null == m_TxtSeasonName)
            {
                m_TxtSeasonName = this.GetChildUIScript<Text>("BgRoot/ImgBattleCard/TxtSeasonName");
            }
            if (null == m_TxtSeason)
            {
                m_TxtSeason     = this.GetChildUIScript<Text>("BgRoot/ImgBattleCard/TxtSeason");
            }
            if (null == m_TxtDay)
            {
                m_TxtDay        = this.GetChildUIScript<Text>("BgRoot/ImgBattleCard/TxtDay");
            }
            if (null == m_TxtDays)
            {
                m_TxtDays       = this.GetChildUIScript<Text>("BgRoot/ImgBattleCard/TxtDays");
            }
        }

        private void InitTabViews()
        {
            // Sub-pages are stored at their enum index, and only the Home view is given this
            // panel.
            m_TabViews[(int)BattleCardTabType.Home]       = new PanelBattleCardHomeView(mObjHomeView, this);
            m_TabViews[(int)BattleCardTabType.Challenges] = new PanelCombatCardChallengesView(mObjChangeView);
        }

        private void OnTabItemInit(UIMultiScrollIndex pArg1, int pIndex)
        {
            GameObject tabGo    = pArg1.gameObject;
            int        insId    = tabGo.GetInstanceID();
            TabData    tabData;
            
            // A TabData is created only the first time an instance id is seen. Later calls reuse
            // it and only update its content and red dot.
            if (!m_TabDatas.ContainsKey(insId))
            {
                m_TabDatas.Add(insId, new TabData(tabGo));
            }
            tabData             = m_TabDatas[insId];
            tabData.SetContent(GetTextById((BattleCardTabType)pIndex));
            tabData.CheckAction = GetRedCheckById((BattleCardTabType)pIndex);
            tabData.CheckRed();
            // Index maps the item back to a sub-page for OnClickTab, SelectTab and Refresh.
            tabData.Index       = pIndex;
            UGUIClickHandler.Get(tabGo).onPointerClick += OnClickTab;
        }

        private bool OnClickTab(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            int insId = target.GetInstanceID();

            // Clicking the tab that is already selected does nothing.
            if (mCurObjInsId == insId)
                return true;


            // A previous tab exists only when the id is non-zero. Its mark is cleared and its
            // sub-page hidden before the new one is shown. For example, with Home selected,
            // clicking Challenges calls OnHide on Home and then OnShow on Challenges.
            if (mCurObjInsId != 0)
            {
                TabData tabData1 = m_TabDatas[mCurObjInsId];
                tabData1.Select(false);
                m_TabViews[tabData1.Index].OnHide();
            }
            mCurObjInsId = insId;
            TabData tabData2 = m_TabDatas[mCurObjInsId];
            tabData2.Select(true);
            m_TabViews[tabData2.Index].OnShow();
            
            return true;
        }

        // 获取页面名字ID
        private int GetTextById(BattleCardTabType pType)
        {
            switch (pType)
            {
                case BattleCardTabType.Home:
                    return 250102;
                case BattleCardTabType.Challenges:
                    return 250103;
                default:
                    // Unknown tab types get id 0.
                    return 0;
            }
        }

        // 获取页面红点函数
        private Func<bool> GetRedCheckById(BattleCardTabType pType)
        {
            switch (pType)
            {
                case BattleCardTabType.Home:
                    return BattleCardModel.Instance.CheckHomeRed;
                case BattleCardTabType.Challenges:
                    return BattleCardModel.Instance.CheckChallenge;
                default:
                    return null;
            }
        }

        private void SelectTab(int pIndex)
        {
            // The tab whose Index matches is routed through OnClickTab with null event data, so
            // sub-page switching and mCurObjInsId are kept in one place. Every other tab is
            // deselected.
            foreach (var item in m_TabDatas)
            {
                TabData tabData = item.Value;
                if (tabData.Index == pIndex)
                {
                    tabData.Select(true);
                    OnClickTab(tabData.GameObj, null);
                }
                else
                {
                    tabData.Select(false); 
                }
            }
        }
        #endregion


        public void Refresh()
        {
            m_MultScrller.UpdateData();
            // Expects a tab to be selected, because mCurObjInsId is used directly as the
            // dictionary key.
            TabData tabData = m_TabDatas[mCurObjInsId];
            BasePanelSubPageView subPageView = m_TabViews[tabData.Index];
            // Only the current sub-page is refreshed, and only if it implements
            // IBattleCardRefresh.
            if (subPageView is IBattleCardRefresh)
            {
                (subPageView as IBattleCardRefresh).Refresh();
            }
        }

        // 更新所有页面
        public void RefreshAll()
        {       
            m_MultScrller.UpdateData();
            // Unlike Refresh, this reaches both sub-pages, including the hidden one, and needs no
            // selected tab.
            for (int i = 0; i < m_TabViews.Length; i++)
            {
                BasePanelSubPageView subPageView = m_TabViews[i];
                if (subPageView is IBattleCardRefresh)
                {
                    (subPageView as IBattleCardRefresh).Refresh();
                }
            }
        }

        private bool OnClickPoint(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            int titleId = 250177;
            int boodyId = 9098;
            string title   = titleId.GetStringById();
            string content = boodyId.GetStringById();
            // Line breaks are added to the title only, and the body text is passed unchanged.
            title = UIGlobalFunction.Instance.AddLineBreaks(title);
            UIPanelManager.ShowTipsWithScrollText(title, content);
            return true;
        }

        private void InitLanguage()
        {
            // Season_Name is treated as a string id, while the remaining day count is shown as a
            // plain number.
            bplist = BattleCardModel.Instance.GetCurBattlePass();
            m_TxtSeasonName.SetTextById(bplist.Season_Name);
            m_TxtSeason.SetTextById(250107);
            m_TxtDay.SetTextById(7000);           
            m_TxtDays.text = BattleCardModel.Instance.GetActivityDays().ToString();
        }
    }
}
