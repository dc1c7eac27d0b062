/*
 * Drives the store panel. On each show it asks which store types have goods, builds one tab button
 * per type, links each tab to a page view, and switches between those pages on a click or on
 * request. Init must run before OnShow, because it fills mSubview and mTotaleMult, which tab
 * building reads. Three collections are shared by the click, reset and move-to-type paths: btnInt
 * holds the visible types in ascending order, btnList holds the tab transforms in the same
 * positions, and mDicSubPages maps each tab object to its page. mCurPage tracks the page on
 * screen, and the purchase response handlers forward results to whichever page views exist.
 */
using DRALEBEX;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using Logic;

namespace DRALEBEX
{
    /// <summary>
    /// Content panel whose top bar comes from a top view registered in the constructor, and every
    /// page view it creates receives this panel as its owner.
    /// </summary>
    public class PanelStoreView : BasePanel
    {
        #region 负责商城里的玩法
        /// <summary>
        /// Null until a page is chosen, and OnShow sets it back to null. OnClickBtn compares it by
        /// reference so that a click on the active tab is ignored.
        /// </summary>
        private BasePanelSubPageView mCurPage;
        private PanelStoreHeroView mHeroView;   //负责英雄界面
        /// <summary>
        /// Built from the same HeroListView object as mHeroView, and told apart only by the store
        /// type passed to its constructor.
        /// </summary>
        private PanelStoreHeroView mSkinView;   //负责皮肤界面（这里的HeroView已经改为通用的商城图文编辑界面，别乱改代码！）
        private PanelStoreGiftView mGiftView;
        private PanelStoreItemView mItemView;
        private PanelStoreRuneChestView mChestView;//尘木符文宝箱
        private PanelStoreCommendView mCommendView;//负责推荐界面
        private PanelStoreMysterMallView mMysterMallView;//神秘商店

        /// <summary>
        /// Indexed by store type value. Its 13 slots match the cases 0–12 in GetTextById, but Init
        /// fills only six of them, and Hero and Skin share one object.
        /// </summary>
        private GameObject[] mSubview = new GameObject[13];

        /// <summary>
        /// Store types that get a tab, in ascending order. A type's position in this list is its
        /// tab's position in btnList.
        /// </summary>
        private List<int> btnInt = new List<int>();
        /// <summary>
        /// Assigned only by the recommend branch of ResetData.
        /// </summary>
        private int mCurgeType;
        private int btnCount = 0;
        /// <summary>
        /// Maps a tab's GameObject to the page it opens. Types without a page have no entry here.
        /// </summary>
        private Dictionary<GameObject, BasePanelSubPageView> mDicSubPages = new Dictionary<GameObject, BasePanelSubPageView>();
        /// <summary>
        /// Component on mTotaleMult that is given the tab count and CreateBtn as the callback for
        /// each tab.
        /// </summary>
        private MultplyItem mBtnMult;
        private GameObject mTotaleMult;

        private GameObject btnCommend;
        private GameObject btnHero;
        private GameObject btnSkin;
        private GameObject btnGift;
        private GameObject btnItem;

        //右上角货币文字
        private Text mGoldText;     //金币
        private Text mDiamondText;  //钻石
        private Text mReelText;     //轮盘

        /// <summary>
        /// Tab visual state, used to mark the chosen tab as pressed and the others as normal.
        /// </summary>
        private XDictionary<GameObject, BtnStateController1> mDicBtnStateController = new XDictionary<GameObject, BtnStateController1>();//标签状态栏
        private List<Transform> btnList = new List<Transform>();

        //判断唤醒显示界面
        public bool IsHideHero = false;//默认显示
        public bool IsHideSkin = false;//默认显示

        /// <summary>
        /// Guards Dispose so that a second call returns at once.
        /// </summary>
        private bool mDisposed;
        private GameObject heroRed;
        private GameObject boxRed;
        private GameObject newboxRed;

        /// <summary>
        /// Sets the prefab path and registers the shop top bar as an affiliated panel. The top bar
        /// is parented to this panel and passed int.MaxValue as its local sibling value.
        /// </summary>
        public PanelStoreView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_STORE_PATH);

            var param = new AffiliatedPanelParam();
            param.ModelId = (int)EModelID.TOPVIEW;
            param.PanelName = "PanelTopView";
            var topViewParam = UIPanelManager.GetTopViewParam(    //传入显示的top栏参数
                (int)ETopType.Shop, (int)EPanelType.PanelStoreView, 0, 0, null);
            topViewParam.parentPanel = this;
            topViewParam.localUISibling = int.MaxValue;
            param.Params = topViewParam;
            AddAffiliatedPanel(param);
        }

        /// <summary>
        /// Rebuilds the tabs from btnInt, so SetBtnList must run first. btnList and mDicSubPages
        /// are cleared so that CreateBtn can refill them in matching positions, and the MultplyItem
        /// component is looked up once and cached.
        /// </summary>
        private void InitBtn()
        {
            Debug.LogWarning("实例化商城界面...");
            if (null == mBtnMult)
            {
                mBtnMult = mTotaleMult.GetComponent<MultplyItem>();
            }
            btnList.Clear();
            mDicSubPages.Clear();
            mBtnMult.SetAndExeOnInit(btnInt.Count, CreateBtn);
        }

        /// <summary>
        /// Returns the label text id for a store type. Types 0, 1 and 2 share one id, and any value
        /// outside 0–12 yields 0.
        /// </summary>
        private int GetTextById(int Type)
        {
            switch (Type)
            {
                case 0:
                    return 30301;
                case 1:
                    return 30301;
                case 2:
                    return 30301;
                case 3:
                    return 30302;
                case 4:
                    return 30303;
                case 5:
                    return 30304;
                case 6:
                    return 30305;
                case 7:
                    return 30396; //"尘世匣"
                case 8:
                    return 30382;//金币
                case 9:
                    return 50104; //"钻石
                case 10:
                    return 30339; //神器回声
                case 11:
                    return 30398; //《王者之刃》
                case 12:
                    return 9576; //神秘商店
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 创建Item
        /// </summary>
        private void CreateBtn(Transform trans, int index)
        {
            // index is the tab's position, so btnInt[index] gives its store type. For example,
            // with btnInt = [0, 1, 2, 5], index 3 gives type 5.
            var type = btnInt[index];
            var text = trans.gameObject.GetChildUIScript<Text>("Text");
            text.SetTextByUpperChar(GetTextById(type), false);
            // Added before the type checks, so every tab, hidden or not, sits at the same position
            // in btnList as its type does in btnInt.
            btnList.Add(trans);
            if (type == (int)EStoreType.Recommend)
            {
                // Each page is created once and reused on later shows. The recommend page reads
                // slot 0 of mSubview directly.
                if (mCommendView == null)
                {
                    mCommendView = new PanelStoreCommendView(mSubview[0], this);
                }
                mDicSubPages.Add(trans.gameObject, mCommendView);
            }
            else if (type == (int)EStoreType.Hero)
            {
                if (mHeroView == null)
                {
                    // The hide flag is read only here, when the view is first created.
                    mHeroView = new PanelStoreHeroView(mSubview[type], type, this, IsHideHero);
                }
                mDicSubPages.Add(trans.gameObject, mHeroView);
            }
            else if (type == (int)EStoreType.Skin)
            {
                if (mSkinView == null)
                {
                    mSkinView = new PanelStoreHeroView(mSubview[type], type, this,IsHideSkin);
                }
                mDicSubPages.Add(trans.gameObject, mSkinView);
            }
            else if (type == (int)EStoreType.Gift)
            {
                // Gift tabs open the item view and Recharge tabs open the gift view. This matches
                // the ItemListView and GiftListView objects that Init stores under those indexes.
                if (mItemView == null)
                {
                    mItemView = new PanelStoreItemView(mSubview[type], this);
                }
                mDicSubPages.Add(trans.gameObject, mItemView);
            }
            else if (type == (int)EStoreType.Recharge)
            {
                if (mGiftView == null)
                {
                    mGiftView = new PanelStoreGiftView(mSubview[type], this);
                }
                mDicSubPages.Add(trans.gameObject, mGiftView);
            }
            else if (type == (int)EStoreType.MysteryMall)//神秘商店
            {
                if (mMysterMallView == null)
                {
                    mMysterMallView = new PanelStoreMysterMallView(mSubview[type], this);
                }
                mDicSubPages.Add(trans.gameObject, mMysterMallView);
            }
            else
            {
                // A type with no page view has its tab hidden and gets no mDicSubPages entry.
                trans.gameObject.SetActive(false);
            }
            // Every tab, including hidden ones, gets a state controller entry and a click handler.
            mDicBtnStateController.Add(trans.gameObject, trans.GetComponent<BtnStateController1>());
            UGUIClickHandler.Get(trans.gameObject).onPointerClick += OnClickBtn;
        }

        /// <summary>
        /// 推荐界面页码改变
        /// </summary>
        /// <param name="index"></param>
        public void OnPanelMove(int index)
        {
            // Does nothing until the recommend view has been created.
            if (mCommendView!=null)
            {
                mCommendView.OnPanelMove(index);
            }
        }

        /// <summary>
        /// 设置控制界面按钮
        /// </summary>
        private void SetBtnList()
        {
            // Runs on every show, so the tabs follow which store types have goods at that moment.
            // RuneChest is left out even when it has goods.
            btnInt.Clear();
            // Scans every type from 0 up to and including MysteryMall in order, which keeps btnInt
            // ascending.
            for (int i = 0; i <= (int)EStoreType.MysteryMall; i++)
            {
                if (UIGlobalFunction.Instance.GetIsHaveItemByType(i))
                {
                    if (i == (int)EStoreType.RuneChest)
                    {
                        continue;
                    }
                    btnInt.Add(i);
                }
            }
        }

        public override int GetPanelID()
        {
            return (int)EPanelType.PanelStoreView;
        }

        /// <summary>
        /// Finds the tab container and the page roots by path, then applies the iPhone X shift and
        /// registers the animations.
        /// </summary>
        public override void Init()
        {
            mTotaleMult = FindChildObj("BtnsGroup/BtnGroupcontains/BtnGroups");
            mSubview[(int)EStoreType.Recommend] = FindChildObj("ViewContainer/CommendView");
            mSubview[(int)EStoreType.Hero] = FindChildObj("ViewContainer/HeroListView");
            mSubview[(int)EStoreType.Skin] = FindChildObj("ViewContainer/HeroListView");//皮肤商店和英雄商店都使用这个该界面
            mSubview[(int)EStoreType.Recharge] = FindChildObj("ViewContainer/GiftListView");
            mSubview[(int)EStoreType.Gift] = FindChildObj("ViewContainer/ItemListView");
            mSubview[(int)EStoreType.MysteryMall] = FindChildObj("ViewContainer/MysterMallView");//神秘商店
            //屏幕滑动界面需做偏移
            if (GameConfig.IsIphonex)
            {
                var viewcontainer = FindChild("ViewContainer") as RectTransform;
                // The same x amount is subtracted from both offsets, which moves the container
                // left without changing its width.
                viewcontainer.offsetMin = new Vector2(viewcontainer.offsetMin.x - GameConfig.IphonexOffsetX, viewcontainer.offsetMin.y);
                viewcontainer.offsetMax = new Vector2(viewcontainer.offsetMax.x - GameConfig.IphonexOffsetX, viewcontainer.offsetMax.y);
            }
            InitComponentText();

            InitAnimation();
        }

        /// <summary>
        /// Registers three kinds of open animation with the shared UIPanelAnimation, which OnShow
        /// plays and OnHide stops. The tab column slides in, the tab group fades in, and four
        /// recommend-page parts slide and fade into place.
        /// </summary>
        private void InitAnimation()
        {
            // Sets the end x of the tab slide. On iPhone X the slide stops at IphonexOffsetX
            // instead of 0.
            Vector3 offPos = Vector3.zero;//iphoneX需要做偏移
            if (GameConfig.IsIphonex)
            {
                offPos = new Vector3(GameConfig.IphonexOffsetX, 0, 0);
            }
            UIPanelAnimationPrama prama = new UIPanelAnimationPrama();
            prama.Obj = FindChildObj("BtnsGroup").transform;
            prama.TRANSPOSITION = true;
            // The tab column starts 278 units to the left and slides to offPos over 0.4 s.
            prama.TransStartPos = new Vector3(-278, 0, 0);
            prama.TransEndPos = offPos;
            prama.TransCostTime = 0.4f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, prama);

            Transform panel = FindChild("BtnsGroup/BtnGroupcontains/BtnGroups").transform;
            UIPanelAnimationPrama prama1 = new UIPanelAnimationPrama();
            prama1.Obj = panel;
            prama1.ALPHA = true;
            prama1.StartAlpha = 0;
            prama1.EndAlpha = 1;
            // Fades over 0.2 s after a 0.2 s delay, so it ends when the 0.4 s slide ends.
            prama1.AlphaCostTime = 0.2F;
            prama1.AlphaDelayTime = 0.2F;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, prama1);

            List<string> list = new List<string>();
            list.Add("ViewContainer/CommendView/HotItemList");
            list.Add("ViewContainer/CommendView/HotBg");
            list.Add("ViewContainer/CommendView/FirstItem");
            list.Add("ViewContainer/CommendView/StorePublicPanel");
            for (int i = 0, iMax = list.Count; i < iMax; i++)
            {
                UIPanelAnimationPrama prama2 = new UIPanelAnimationPrama();
                // The first two parts start 100 units lower and the last two start 100 units
                // higher. For example, a part anchored at y = 50 slides from y = -50 up to 50.
                float dY = (i < 2 ? -100 : 100);
                prama2.Obj = FindChild(list[i]);
                prama2.TRANSPOSITION = true;
                // The target is the part's anchored position at the time of registration, so each
                // part returns to its layout position.
                Vector3 _p = prama2.Obj.GetAnchoridPosition();
                prama2.TransStartPos = new Vector3(_p.x, _p.y + dY, _p.z);
                prama2.TransEndPos = _p;
                prama2.TransCostTime = 0.4f;
                prama2.ALPHA = true;
                prama2.StartAlpha = 0;
                prama2.EndAlpha = 1;
                prama2.AlphaCostTime = 0.4F;
                SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, prama2);
            }
        }

        private void InitComponentText()
        {

        }

        /// <summary>
        /// Set by InitEvent. RemoveEvent strips the tab click handlers only while this is true.
        /// </summary>
        bool mAddedEvents = false;
        /// <summary>
        /// 添加事件
        /// </summary>
        public override void InitEvent()
        {
            if (mAddedEvents)
            {
                return;
            }
            mAddedEvents = true;
        }

        /// <summary>
        /// Handles clicks for every tab; a tab without a page falls back to the first tab's page.
        /// If that page is already current, it returns false and changes nothing. Otherwise it
        /// hides the old page, shows the new one and marks the clicked tab as pressed.
        /// </summary>
        private bool OnClickBtn(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            BasePanelSubPageView page = mDicSubPages.ContainsKey(obj) ? mDicSubPages[obj] : mDicSubPages[btnList[0].gameObject];
            if (mCurPage == page)
            {
                return false;
            }
            if (mCurPage != null)
            {
                mCurPage.OnHide();
            }
            mCurPage = page;
            mCurPage.OnShow();
            SetBtnState(obj);
            return true;
        }

        /// <summary>
        /// 设置按钮状态
        /// </summary>
        private void SetBtnState(GameObject obj)
        {
            // Marks the one tab equal to obj as pressed and all others as normal. Null keys are
            // skipped, and for Unity objects these include destroyed ones.
            List<KeyValuePair<GameObject, BtnStateController1>> listT = mDicBtnStateController.GetList();
            for (int i = 0; i < listT.Count; i++)
            {
                var kv = listT[i];
                if (null != kv.Key)
                {
                    if (kv.Key.Equals(obj))
                    {
                        mDicBtnStateController[kv.Key].SetState(BtnStateController1.E_BtnState.PRESSED);
                    }
                    else
                    {
                        mDicBtnStateController[kv.Key].SetState(BtnStateController1.E_BtnState.NORMAL);
                    }
                }
            }
        }

        /// <summary>
        /// Plays the open animation, rebuilds the tabs from current data, and drops the previous
        /// page so that ResetData can pick one from the panel parameters.
        /// </summary>
        public override void OnShow()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.Play(this);
            SetBtnList();
            InitBtn();
            // Runs after InitBtn, so the old page is still hidden even though the tab map has
            // already been rebuilt.
            if (mCurPage != null)
            {
                mCurPage.OnHide();
                mCurPage = null;
            }
            ResetData();
            SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.STORE_VIEW;
        }


        /// <summary>
        /// Picks the opening page from m_params[0], which is read as a store type. Without
        /// parameters, no page is shown until a tab is clicked.
        /// </summary>
        private void ResetData()
        {
            int index = 0;
            // No tabs were built, so there is nothing to select.
            if (mDicSubPages.Count <= 0)
            {
                //初始化报错不进行任何操作
                return;
            }
			if (m_params != null && m_params.Length > 0)
			{
				index = (int)m_params[0];
                // This branch indexes btnList by the type value itself, while other types go
                // through MoveToViewByType, which looks up the tab position in btnInt.
                if (index == (int)EStoreType.Recommend)
                {
                    mCurPage = mDicSubPages[btnList[index].gameObject];
                    SetBtnState(btnList[index].gameObject);
                    mCurgeType = index;
                    mCurPage.OnShow();
                }
                else
                {
                    MoveToViewByType(index);
                }
            }
        }

        /// <summary>
        /// Disposes each tab state controller, destroys the page views that exist, and then
        /// releases the references. Afterwards btnList, mDicSubPages and mDicBtnStateController are
        /// null.
        /// </summary>
        public override void OnDestroy()
        {
            List<KeyValuePair<GameObject, BtnStateController1>> listT = mDicBtnStateController.GetList();
            for (int i = 0; i < listT.Count; i++)
            {
                KeyValuePair<GameObject, BtnStateController1> kv = listT[i];
                if (null != kv.Value)
                {
                    kv.Value.Dispose();
                }
            }
            // Pages whose store type was disabled were never created and are skipped.
            if (mSkinView != null) mSkinView.OnDestroy();
            if (mHeroView != null) mHeroView.OnDestroy();
            if (mItemView != null) mItemView.OnDestroy();
            if (mGiftView != null) mGiftView.OnDestroy();
            if (mCommendView != null) mCommendView.OnDestroy();
            mSkinView = null;
            mHeroView = null;
            mItemView = null;
            mGiftView = null;
            mCommendView = null;
            mCurPage = null;
            btnList = null;
            mTotaleMult = null;
            mBtnMult = null;

            btnCommend = null;
            btnHero = null;
            btnSkin = null;
            btnGift = null;
            btnItem = null;

            mGoldText = null;
            mDiamondText = null;
            mReelText = null;

            mDicBtnStateController.Clear();
            mDicBtnStateController = null;
            mDicSubPages.Clear();
            mDicSubPages = null;
        }

        /// <summary>
        /// Shows again the page that OnHide left in mCurPage.
        /// </summary>
        public override void OnBack()
        {
            if (mCurPage != null)
            {
                mCurPage.OnShow();
            }
            SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.STORE_VIEW;
        }

        /// <summary>
        /// Stops the open animation and hides the page but keeps mCurPage, so that OnBack can
        /// restore it.
        /// </summary>
        public override void OnHide()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.StopAnimation(this);
            if (mCurPage != null)
            {
                mCurPage.OnHide();
            }
        }

        public override void Update()
        {

        }

        #region MSG COMMUNICATE
        /// <summary>
        /// 英雄商城购买英雄成功的回包
        /// </summary>
        public void OnBuyHeroRsp(int Type)
        {
            // This handler and the purchase responses below act only if the target page has been
            // created, and otherwise the result is dropped.
            if (mHeroView != null)
            {
                mHeroView.OnBuyRspSuccess(Type);
            }
        }

        /// <summary>
        /// 商城购买英雄皮肤成功回包
        /// </summary>
        public void OnBuySkinRsp(int Type)
        {
            if (mSkinView != null)
            {
                mSkinView.OnBuyRspSuccess(Type);
            }
        }

        /// <summary>
        /// 购买礼包成功的回包
        /// </summary>
        public void OnBuyGiftRsp()
        {
            if (mGiftView != null)
            {
                mGiftView.OnBuyGiftSuccess();
            }
        }

        /// <summary>
        /// Calls OnShow again on the current page, but only while that page reports itself as open.
        /// </summary>
        public void RefreshUI()
        {
            if (mCurPage != null && mCurPage.isOpen)
            {
                mCurPage.OnShow();
            }
        }

        /// <summary>
        /// 购买道具包成功的回包
        /// </summary>
        public void OnBuyItemRsp()
        {
            if (mItemView != null)
            {
                mItemView.OnBuyItemSuccess();
            }
        }

        /// <summary>
        /// Any type other than Hero, not only Skin, writes the skin flag.
        /// </summary>
        public void OnBoolChange(int type, bool b)
        {
            if (type == (int)EStoreType.Hero)
            {
                IsHideHero = b;
            }
            else
            {
                IsHideSkin = b;
            }
        }

        /// <summary>
        /// Mirrors OnBoolChange, so anything other than Hero reads the skin flag.
        /// </summary>
        public bool GetBoolByType(int type)
        {
            if (type == (int)EStoreType.Hero)
            {
                return IsHideHero;
            }
            else
            {
                return IsHideSkin;
            }
        }

        /// <summary>
        /// Opens the tab for a store type; FindIndex gives the type's position in btnInt, which is
        /// also its tab's position in btnList. For example, with btnInt = [0, 1, 2, 5], type 5
        /// gives tab 3, and a type without a tab gives -1, so the call returns. Unlike OnClickBtn,
        /// it hides and re-shows the page even when that page is already current.
        /// </summary>
        public void MoveToViewByType(int type)
        {
            int tabIndex = btnInt.FindIndex(item => item == type);
            if (btnList == null || tabIndex >= btnList.Count || tabIndex < 0)
            {
                return;
            }
            var obj = btnList[tabIndex].gameObject;
            if (mCurPage != null)
            {
                mCurPage.OnHide();
            }
            mCurPage = mDicSubPages.ContainsKey(obj) ? mDicSubPages[obj] : mDicSubPages[btnList[0].gameObject];
            mCurPage.OnShow();
            SetBtnState(obj);
        }
        public void OnDownloadSuccess(int id)
        {
            // Passes the finished image download's id to the recommend page, if it exists.
            if(mCommendView != null)
                mCommendView.OnImageDownloadSuccess(id);
        }
        #endregion
        public void OnResetRsp()
        {
            if (mChestView != null)
            {
                mChestView.OnResetSuccess();
            }
        }

        public void OnBuyChest()
        {
            if (mChestView != null)
            {
                mChestView.OnResetSuccess();
            }
        }
        public void OnMysterMallRsp()
        {
            if (mMysterMallView != null)
            {
                mMysterMallView.RefreshView();
            }
        }

        /// <summary>
        /// 获取限时英雄和皮肤的文本描述
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetLimitTimeTextByType(int type)
        {
            // Maps a limited-time kind from 0 to 3 to its localized string, and any other value
            // gives an empty string.
            switch (type)
            {
                case 0:
                    return ExtensionMethods.GetStringById(30321);
                case 1:
                    return ExtensionMethods.GetStringById(30318);
                case 2:
                    return ExtensionMethods.GetStringById(30319);
                case 3:
                    return ExtensionMethods.GetStringById(30320);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Clears the flag so that only the first call after InitEvent runs, then removes every
        /// click handler from each tab key still present.
        /// </summary>
        private void RemoveEvent()
        {
            if (!mAddedEvents)
            {
                return;
            }
            mAddedEvents = false;

            if (mDicBtnStateController != null)
            {
                List<KeyValuePair<GameObject, BtnStateController1>> listT = mDicBtnStateController.GetList();
                for (int i = 0; i < listT.Count; i++)
                {
                    KeyValuePair<GameObject, BtnStateController1> kv = listT[i];
                    if (null != kv.Key)
                    {
                        UGUIClickHandler.Get(kv.Key).RemoveAllHandler(true);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only once. Base cleanup comes first, then the tab handlers are removed, and then
        /// each field is replaced by whatever TryDispose returns.
        /// </summary>
        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }
            base.Dispose();
            // Must run before mDicBtnStateController is disposed below, because it walks that map
            // to find the tabs.
            RemoveEvent();

            mDicBtnStateController = mDicBtnStateController.TryDispose();
            mSkinView = mSkinView.TryDispose();
            mHeroView = mHeroView.TryDispose();
            mItemView = mItemView.TryDispose();
            mGiftView = mGiftView.TryDispose();
            mCommendView = mCommendView.TryDispose();
            mMysterMallView = mMysterMallView.TryDispose();
            mCurPage = mCurPage.TryDispose();
            btnList = btnList.TryDispose();
            mTotaleMult = mTotaleMult.TryDispose();
            mBtnMult = mBtnMult.TryDispose();
            btnCommend = btnCommend.TryDispose();
            btnHero = btnHero.TryDispose();
            btnSkin = btnSkin.TryDispose();
            btnGift = btnGift.TryDispose();
            btnItem = btnItem.TryDispose();
            mGoldText = mGoldText.TryDispose();
            mDiamondText = mDiamondText.TryDispose();
            mReelText = mReelText.TryDispose();
            mDicBtnStateController = mDicBtnStateController.TryDispose();
            mDicSubPages = mDicSubPages.TryDispose();
            mSubview = mSubview.TryDispose();
        }
        #endregion
    }
}
