/*
 * Drives the home page of the battle card panel. It shows the player's level and experience, picks
 * which reward page to open, and slides three reusable page views left and right as a carousel. It
 * also hands out pooled reward items by size and shows details for a chosen item or hero. The
 * constructor runs Init, which finds the UI objects, binds the handlers, creates the page views
 * and sets the fixed texts, in that order. OnShow then loads the pass config and page count before
 * building the buttons, the level bar and the pages. Refresh updates these in place without
 * changing the current page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using TBL.X_BattlePass;
using TBL.X_Item;


namespace DRALEBEX
{
    public class PanelBattleCardHomeView : BasePanelSubPageView, IBattleCardRefresh
    {
        private BattleCardModel m_Model;
        private TBL.X_BattlePass.Data.Values m_CfgBattlePass;

        private GameObject mBtnActivate;
        private GameObject mBtnBundles;
        private GameObject mBtnUpgrade;
        private GameObject mBtnNext;
        private GameObject mBtnPre;
        
        private GameObject mPreItem1;
        private GameObject mPreItem2;
        private GameObject mPreItem3;
        
        private GameObject mItemRoot;
        private GameObject mHeroRoot;
        
        private GameObject mObjContent;
        private Transform mTransPoolRoot;

        private Text m_TxtBattleLv;
        private Text m_TxtExp;
        private Text m_TxtIndex;
        private Text m_TxtPageCnt;
        private Text m_TxtPage;
        
        

        private Text m_TxtItemName;
        private Text m_TxtItemInfo;
        private Text m_TxtHeroName;
        private Text m_TxtHeroInfo;
        
        private Text m_TxtBtnActive;
        private Text m_TxtBtnBundles;


        private Image mSliderExp;
        private Image m_ImgItemIcon;

        private HeroImgView m_HeroImg;
        private PanelBattleCardView mParentView;
        
        /// <summary>
        /// Exactly three views are created, one for each slot (previous, current, next). Each
        /// exposes the Index of the page it holds, and ShowPage uses that Index to decide whether
        /// the view can stay or must be reassigned.
        /// </summary>
        private BattleCardHomePageView[] m_PageView;
        /// <summary>
        /// There is one pool per item size, and SpawnItem and RecycleItem choose among them by size
        /// 1, 2 or 3. The three pools share mTransPoolRoot and are built from the template objects
        /// found under PoolRoot.
        /// </summary>
        private SelneRoObjectPool2 m_ItemPool1;
        private SelneRoObjectPool2 m_ItemPool2;
        private SelneRoObjectPool2 m_ItemPool3;

        private int m_PageCnt;
        /// <summary>
        /// Holds the time of the last page-turn request that got past the throttle. Any request
        /// made within moveTime of it is ignored.
        /// </summary>
        private float lastClickTime;
      
        /// <summary>
        /// A scratch list that ShowPage rebuilds on each call. Once the views are matched, it holds
        /// only the page numbers that still have no view.
        /// </summary>
        private List<int> viewIndexs = new List<int>(3);
        /// <summary>
        /// Holds the views that hold none of the three wanted pages. ShowPage fills it and then
        /// pops from it to cover the page numbers left in viewIndexs.
        /// </summary>
        private Stack<BattleCardHomePageView> unUsedView = new Stack<BattleCardHomePageView>();
        
        /// <summary>
        /// The page number is 1-based, and the valid range is 1 to m_PageCnt.
        /// </summary>
        private int m_CurPageIndex = 1;
        public const float moveTime = 1f;
        /// <summary>
        /// X positions of the previous, current and next slots, in that order. A page turn shifts
        /// each view by one slot, 995 units.
        /// </summary>
        private float[] mPosX = new float[] {-995, 0, 995};

        public PanelBattleCardHomeView(GameObject pObj, PanelBattleCardView pParentView)
            : base()
        {
            RootObj = pObj;
            mParentView = pParentView;
            Init();
        }
        
        private bool mDisposed;
        
        /// <summary>
        /// Fetched lazily from the singleton. Dispose clears the cached value, so any later access
        /// fetches it again.
        /// </summary>
        private BattleCardModel mModel
        {
            get
            {
                if (m_Model == null)
                {
                    m_Model = SimpleSingleton<BattleCardModel>.Instance;
                }
                return m_Model;
            }
        }
        /// <summary>
        /// InitComponent must run first, because InitEvent, InitPages and InitLanguage all use the
        /// objects it finds under RootObj.
        /// </summary>
        public override void Init()
        {
            InitComponent();
            InitEvent();
            InitPages();
            InitLanguage();
        }
        
        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnUpgrade).onPointerClick += OnClickUpgradeView;
            UGUIClickHandler.Get(mBtnPre).onPointerClick += ShowPrePage;
            UGUIClickHandler.Get(mBtnNext).onPointerClick += ShowNextPage;

            UGUIClickHandler.Get(mBtnActivate).onPointerClick += OnClickActivateView;
            UGUIClickHandler.Get(mBtnBundles).onPointerClick += OnClickBundlesView;
            UGUIDragHandler.Get(mObjContent).onDrag += OnRotateContent;
        }

        public override void OnShow()
        {
            base.OnShow();
            InitInfo();
        }

        /// <summary>
        /// Each page view is hidden along with this page. The main scene background command is then
        /// sent with 0.
        /// </summary>
        public override void OnHide()
        {
            base.OnHide();
            for (int i = 0; i < m_PageView.Length; i++)
            {
                m_PageView[i].OnHide();
            }
            PanelEvents.notifier.DispatchCmdInt("CHANGE_MAIN_SCENE_BG", 0);
        }

        /// <summary>
        /// The flag makes a second call do nothing. Handlers are removed while the button
        /// references still exist, because the fields are set to null afterwards.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
                return;

            mDisposed = true;
            base.Dispose();
            
            UGUIClickHandler.Get(mBtnUpgrade).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnPre).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnNext).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnActivate).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnBundles).RemoveAllHandler();
            UGUIDragHandler.Get(mObjContent).RemoveAllHandler();

            m_Model = null;
            m_CfgBattlePass = null;
            mBtnActivate.TryDispose();
            mBtnBundles.TryDispose();
            mBtnUpgrade.TryDispose();
            mBtnNext.TryDispose();
            mBtnPre.TryDispose();
            
            mPreItem1.TryDispose();
            mPreItem2.TryDispose();
            mPreItem3.TryDispose();
            
            mItemRoot.TryDispose();
            mHeroRoot.TryDispose();

            mObjContent.TryDispose();
            mTransPoolRoot.TryDispose();

            m_TxtBattleLv.TryDispose();
            m_TxtExp.TryDispose();
            m_TxtIndex.TryDispose();
            m_TxtPageCnt.TryDispose();
            m_TxtPage.TryDispose();

            
            m_TxtItemName.TryDispose();
            m_TxtItemInfo.TryDispose();
            m_TxtHeroName.TryDispose();
            m_TxtHeroInfo.TryDispose();
            
            m_TxtBtnActive.TryDispose();
            m_TxtBtnBundles.TryDispose();

            mSliderExp.TryDispose();
            m_ImgItemIcon.TryDispose();
            m_HeroImg.TryDispose();
            mParentView.TryDispose();
            m_PageView.TryDispose();
            viewIndexs.TryDispose();
            unUsedView.TryDispose();

            mBtnActivate = null;
            mBtnBundles = null;
            mBtnUpgrade = null;
            mBtnNext = null;
            mBtnPre = null;
            
            mPreItem1 = null;
            mPreItem2 = null;
            mPreItem3 = null;
            
            mItemRoot = null;
            mHeroRoot = null;

            mObjContent = null;
            mTransPoolRoot = null;

            m_TxtBattleLv = null;
            m_TxtExp = null;
            m_TxtIndex = null;
            m_TxtPageCnt = null;
            m_TxtPage = null;
            

            
            m_TxtItemName = null;
            m_TxtItemInfo = null;
            m_TxtHeroName = null;
            m_TxtHeroInfo = null;
            
            m_TxtBtnActive = null;
            m_TxtBtnBundles = null;

            mSliderExp = null;
            m_ImgItemIcon = null;
            m_HeroImg = null;
            mParentView = null;
            m_PageView = null;
            viewIndexs = null;
            unUsedView = null;
            m_ItemPool1 = null;
            m_ItemPool2 = null;
            m_ItemPool3 = null;

            mPosX = null;
        }

        
        /// <summary>
        /// m_PageCnt has to be set here before InitContent runs, because ShowPage uses it for both
        /// the button states and the range check on page numbers.
        /// </summary>
        private void InitInfo()
        {
            m_CfgBattlePass = mModel.GetCurBattlePass();
            m_PageCnt = mModel.GetPageCnt();
            m_TxtPageCnt.text = m_PageCnt.ToString();

            CheckBtns();
            InitBattleInfo();
            InitContent();
        }

        private void InitBattleInfo()
        {
            m_TxtBattleLv.text = mModel.Level.ToString();
            m_TxtExp.text = string.Format("{0}/{1}", mModel.Exp, mModel.LevelExp);
            // Both values are integers, so the cast forces float division. For example, Exp 30 and
            // LevelExp 120 give a fill of 0.25.
            mSliderExp.fillAmount = (float)mModel.Exp / mModel.LevelExp;
        }

        private void InitPages()
        {
            m_PageView = new BattleCardHomePageView[3];
            // With i + 1 substituted, the path resolves to the children BattleCardHomePageView1
            // through BattleCardHomePageView3 under Content.
            string path = "DownRoot/HomePageView/Content/BattleCardHomePageView{0}";
            for (int i = 0; i < 3; i++)
            {
                m_PageView[i] = new BattleCardHomePageView(RootObj.FindChildObj(string.Format(path,i+1)), this);
            }
        }
        
        private void InitLanguage()
        {
            m_TxtPage.SetTextById(250108);
            m_TxtBtnActive.SetTextByUpperChar(79);
            m_TxtBtnBundles.SetTextById(30203);
        }

        private void InitContent()
        {
            FindPage();
            ShowPage();
            ShowRightInfo();
        }
        
        /// <summary>
        /// Returns true when the request is swallowed by the one-second throttle, and false when
        /// already on page 1. lastClickTime is updated before the bounds check, so a refused press
        /// on the first page still starts a new one-second window.
        /// </summary>
        public bool ShowPrePage(GameObject obj,PointerEventData data)
        {
            if (Time.time - lastClickTime < moveTime)
            {
                // 还在移动.
                return true;
            }
            lastClickTime = Time.time;
            if (m_CurPageIndex <= 1)
            {
                return false;
            }
            m_CurPageIndex -= 1;
            ShowPage();
            return true;
        }

        /// <summary>
        /// Mirrors ShowPrePage. It refuses to move past m_PageCnt and still restarts the throttle
        /// window when it refuses.
        /// </summary>
        public bool ShowNextPage(GameObject obj,PointerEventData data)
        {
            if (Time.time - lastClickTime < moveTime)
            {
                // 还在移动.
                return true;
            }
            lastClickTime = Time.time;
            if (m_CurPageIndex >= m_PageCnt)
            {
                return false;
            }
            m_CurPageIndex += 1;
            ShowPage();
            return true;
        }

        /// <summary>
        /// Lays out the pages around m_CurPageIndex. Views that already hold the previous, current
        /// or next page are moved to that slot with SetPos. All other views are hidden and stacked.
        /// Each page number still unmatched and within 1..m_PageCnt then takes a view from the
        /// stack, which gets SetInfo and then SetPos2. Example with 5 pages, going from page 2 to
        /// page 3: the views hold 1, 2 and 3, and the wanted pages are 2, 3 and 4. The view holding
        /// 2 moves left, the view holding 3 moves to the center, and the view holding 1 is stacked.
        /// That view then gets page 4 in the right slot.
        /// </summary>
        private void ShowPage()
        {
            m_TxtIndex.text = m_CurPageIndex.ToString();
            viewIndexs.Clear();
            unUsedView.Clear();
            int preViewIndex = m_CurPageIndex - 1;
            int nextIndex = m_CurPageIndex + 1;
            viewIndexs.Add(preViewIndex);
            viewIndexs.Add(m_CurPageIndex);
            viewIndexs.Add(nextIndex);
            // Shows each arrow only when a page exists in that direction.
            mBtnPre.SetActive2(m_CurPageIndex > 1);
            mBtnNext.SetActive2(m_CurPageIndex < m_PageCnt);

            for (int i = 0; i < 3; i++)
            {
                if (preViewIndex == m_PageView[i].Index)
                {
                    m_PageView[i].SetPos(mPosX[0]);
                    viewIndexs.Remove(preViewIndex);
                }
                else if (m_CurPageIndex == m_PageView[i].Index)
                {
                    m_PageView[i].SetPos(mPosX[1]);
                    viewIndexs.Remove(m_CurPageIndex);
                }
                else if (nextIndex == m_PageView[i].Index)
                {
                    m_PageView[i].SetPos(mPosX[2]);
                    viewIndexs.Remove(nextIndex);
                }
                else 
                {
                    m_PageView[i].OnHide();
                    unUsedView.Push(m_PageView[i]);
                }
            }

            for (int i = 0; i < viewIndexs.Count; i++)
            {
                int newIndex = viewIndexs[i];
                // Page 0 on the first page and m_PageCnt + 1 on the last page are skipped, so the
                // view popped for neither stays hidden.
                if (newIndex >= 1 && newIndex <= m_PageCnt)
                {
                    
                    var view = unUsedView.Pop();
                    view.SetInfo(newIndex);
                    if (newIndex == preViewIndex)
                    {
                        view.SetPos2(mPosX[0]);
                    }
                    else if (newIndex == m_CurPageIndex)
                    {
                        view.SetPos2(mPosX[1]);
                    }
                    else if (newIndex == nextIndex)
                    {
                        view.SetPos2(mPosX[2]);
                    }
                }
            }
        }

        /// <summary>
        /// The name and info texts under ItemRoot use the child names TxtHeroName and TxtHeroInfo,
        /// just like those under HeroRoot.
        /// </summary>
        private void InitComponent()
        {
            mPreItem1 = RootObj.FindChildObj("PoolRoot/BattleCardHomeItem1");
            mPreItem2 = RootObj.FindChildObj("PoolRoot/BattleCardHomeItem2");
            mPreItem3 = RootObj.FindChildObj("PoolRoot/BattleCardHomeItem3");
            
            
            mTransPoolRoot = RootObj.FindChildObj("PoolRoot").transform;
            mBtnUpgrade = RootObj.FindChildObj("UpRoot/LvRoot/BtnUpgrade");
            mBtnPre = RootObj.FindChildObj("DownRoot/BtnPre");
            mBtnNext = RootObj.FindChildObj("DownRoot/BtnNext");
            mBtnActivate = RootObj.FindChildObj("DownRoot/BtnActive");
            mBtnBundles = RootObj.FindChildObj("DownRoot/BtnBundles");
            mHeroRoot = RootObj.FindChildObj("DownRoot/HeroRoot");
            mItemRoot = RootObj.FindChildObj("DownRoot/ItemRoot");
            
            mObjContent = RootObj.FindChildObj("DownRoot/HomePageView");

            m_TxtBattleLv = RootObj.GetChildUIScript<Text>("UpRoot/LvRoot/TxtBattleLv");
            m_TxtExp = RootObj.GetChildUIScript<Text>("UpRoot/LvRoot/ExpSlider/TxtExp");
            mSliderExp = RootObj.GetChildUIScript<Image>("UpRoot/LvRoot/ExpSlider/Fill/Fill");
            
            m_TxtIndex = RootObj.GetChildUIScript<Text>("UpRoot/pageRoot/TxtIndex");
            m_TxtPageCnt = RootObj.GetChildUIScript<Text>("UpRoot/pageRoot/TxtPageCnt");
            m_TxtPage = RootObj.GetChildUIScript<Text>("UpRoot/pageRoot/TxtPage");

            m_TxtItemName = RootObj.GetChildUIScript<Text>("DownRoot/ItemRoot/TxtHeroName");
            m_TxtItemInfo = RootObj.GetChildUIScript<Text>("DownRoot/ItemRoot/TxtHeroInfo");
            
            m_TxtHeroName = RootObj.GetChildUIScript<Text>("DownRoot/HeroRoot/TxtHeroName");
            m_TxtHeroInfo = RootObj.GetChildUIScript<Text>("DownRoot/HeroRoot/TxtHeroInfo");

            m_TxtBtnActive = RootObj.GetChildUIScript<Text>("DownRoot/BtnActive/Text");
            m_TxtBtnBundles = RootObj.GetChildUIScript<Text>("DownRoot/BtnBundles/Text");
            
            m_ImgItemIcon = RootObj.GetChildUIScript<Image>("DownRoot/ItemRoot/ImgItemIcon");
            m_HeroImg = RootObj.GetChildUIScript<HeroImgView>("DownRoot/HeroRoot/RawImage");

            m_ItemPool1 = new SelneRoObjectPool2(mPreItem1, mTransPoolRoot, 8);
            m_ItemPool2 = new SelneRoObjectPool2(mPreItem2, mTransPoolRoot, 4);
            m_ItemPool3 = new SelneRoObjectPool2(mPreItem3, mTransPoolRoot, 3);
        }
        
        /// <summary>
        /// Shows the tip panel first. The upgrade panel opens only when the tip's ConfirmEvent
        /// fires.
        /// </summary>
        private bool OnClickUpgradeView(GameObject obj,PointerEventData data)
        {
            var panel = UIPanelManager.ShowPanelByCanvas2("PanelBuyABattleCardTip") as PanelBuyABattleCardTip;
            panel.ConfirmEvent = () =>
            {
                UIPanelManager.ShowPanel("PanelBattleCardUpgrading");
            };
            return true;
        }

        bool OnClickActivateView(GameObject target, PointerEventData eventData)
        {
            UIPanelManager.ShowPanel("PanelBattleCardBuy");
            return true;
        }

        bool OnClickBundlesView(GameObject target, PointerEventData eventData)
        {
            UIPanelManager.ShowPanelByCanvas2("PanelBattleCardGiftBagTip");
            return true;
        }

        /// <summary>
        /// Dragging right (positive delta.x) asks for the previous page, and dragging left asks for
        /// the next one. A drag raises many events, but the throttle in ShowPrePage and
        /// ShowNextPage turns at most one page per second. Both ignore their arguments, so null is
        /// passed here.
        /// </summary>
        void OnRotateContent(GameObject target, PointerEventData eventData)
        {
            if (eventData.delta.x > 0)
            {
                ShowPrePage(null,null);
            }
            else if(eventData.delta.x<0)
            {
                ShowNextPage(null,null);
            }
        }

        private void CheckBtns()
        {
            // The upgrade button stays visible only below the maximum level.
            mBtnUpgrade.SetActive2(mModel.Level < mModel.LevelMax);
            var payStatus = mModel.GetCardPayInfo();
            // 是否拥有或者激活
            bool isHas = payStatus == 3 || payStatus == 4;
            mBtnActivate.SetActive(!isHas);
            // The bundle button is first shown or hidden based on whether a discount purchase is
            // allowed. The check below then hides it whenever the discount has already been
            // bought, so that check takes priority.
            mBtnBundles.SetActive2(mModel.BcData.can_discount_purchase);
            if (mModel.BcData.is_purchased_discount)
            {
                // 因为可能没有数据,但是在前面可以设置,看起来好像折扣礼包里面的东西被购买了
                mBtnBundles.SetActive2(false);
            }
        }

        /// <summary>
        /// Walks the pages in order and stops at the first page that either contains the current
        /// level or still has an unclaimed reward. A reward counts as unclaimed in two cases: its
        /// normal reward has a type and count above 0 and a state of 0, or the special card was
        /// bought and its premium reward is non-empty with a state of 0. The range check runs
        /// before that page's rewards are scanned, so pages after the level's page are never
        /// examined. Example: the level falls on page 3, and page 2 has an unclaimed normal reward,
        /// so page 2 opens. If nothing matches, m_CurPageIndex keeps its previous value.
        /// </summary>
        private void FindPage()
        {
            var pageList = SimpleSingleton<BattleCardModel>.Instance.HomePageDataList;
            var lv = SimpleSingleton<BattleCardModel>.Instance.Level;
            var data = SimpleSingleton<BattleCardModel>.Instance.BcData;
            // 是否购买了卡
            bool isPay = data.has_specially_card;

            for (int i = 0; i < pageList.Count; i++)
            {
                HomePageData page = pageList[i];
                // 找到当前等级在哪一页
                if (page.InRange(lv))
                {
                    m_CurPageIndex = i + 1;
                    return;
                }
                var dataList =page.RewardDataList;
                for (int j = 0; j < dataList.Count; j++)
                {
                    LevelUpRewardData reward = dataList[j];
                    // 找到第一个没领取的页
                    if (reward.CfgData.Normal_RewardType>0 && reward.CfgData.Normal_RewardCount>0 
                        && data.plain_rewards_state[reward.Index] == 0)
                    {
                        m_CurPageIndex = i + 1;
                        return;
                    }
                    
                    if (isPay && reward.PremiumReward.Count>0 && data.specially_rewards_state[reward.Index]==0)
                    {
                        m_CurPageIndex = i + 1;
                        return;
                    }

                }
            }
        }


        /// <summary>
        /// Depends on ShowPage having assigned a view to the current page. If several views match,
        /// the last one wins.
        /// </summary>
        private void ShowRightInfo()
        {
            BattleCardHomePageView p = null;
            for (int i = 0; i < m_PageView.Length; i++)
            {
                var view = m_PageView[i];
                if (m_CurPageIndex == view.Index)
                {
                    p = view;
                }
            }
            p.ShowItem();
        }
        
        
        /// <summary>
        /// Does not rerun FindPage or ShowPage, so the current page and the view positions stay as
        /// they are. Each page view refreshes its own contents.
        /// </summary>
        public void Refresh()
        {
            CheckBtns();
            InitBattleInfo();
            for (int i = 0; i < m_PageView.Length; i++)
            {
                m_PageView[i].Refresh();
            }
        }

        /// <summary>
        /// Returns null for any size other than 1, 2 or 3.
        /// </summary>
        public GameObject SpawnItem(int pSize)
        {
            GameObject obj = null;
            switch (pSize)
            {
                case 1:
                    obj = m_ItemPool1.Spawn();
                    break;
                case 2:
                    obj = m_ItemPool2.Spawn();
                    break;
                case 3:
                    obj = m_ItemPool3.Spawn();
                    break;
            }

            return obj;
        }

        /// <summary>
        /// Callers should recycle an object with the same size it was spawned with, so it goes back
        /// to its own pool. Any other size is ignored.
        /// </summary>
        public void RecycleItem(int pSize,GameObject pGo)
        {
            switch (pSize)
            {
                case 1:
                    m_ItemPool1.Recycle(pGo);
                    break;
                case 2:
                    m_ItemPool2.Recycle(pGo);
                    break;
                case 3:
                    m_ItemPool3.Recycle(pGo);
                    break;
            }
        }

        /// <summary>
        /// If the item id has no config entry, an error is logged and the panel is left unchanged.
        /// Skins and cards switch to the hero view and set the image by skin id or hero id. All
        /// other items show their icon in the item view.
        /// </summary>
        public void ShowItemInfo(int pItemId)
        {
            TBL.X_Item.Data.Values data = null;
            TBL.X_Item.Data.map.TryGetValue(pItemId,out data);
            if (data == null)
            {
                UnityEngine.Debug.LogError($"X_Item 表找不到配置 id = {pItemId}");
                return;
            }
            proto.EItemType type = (proto.EItemType) data.features_type;
            // 显示物品
            if (type == proto.EItemType.E_ITEM_TYPE_SKIN
                || type == proto.EItemType.E_ITEM_TYPE_CARD)
            {
                mItemRoot.SetActive2(false);
                mHeroRoot.SetActive2(true);
                m_TxtHeroName.SetTextById(data.name);
                m_TxtHeroInfo.SetTextById(data.description);
                if (type == proto.EItemType.E_ITEM_TYPE_SKIN)
                {
                    m_HeroImg.SetHeroSkinID(pItemId);
                }
                else
                {
                    m_HeroImg.SetHeroID(pItemId);
                }
                
            }
            else
            {
                mItemRoot.SetActive2(true);
                mHeroRoot.SetActive2(false);
                m_ImgItemIcon.sprite = UIGlobalFunction.Instance.GetIconByItemId(pItemId);
                m_TxtItemName.SetTextById(data.name);
                m_TxtItemInfo.SetTextById(data.description);
            }
            
        }
    }
}
