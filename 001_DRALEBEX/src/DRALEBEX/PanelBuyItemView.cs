/*
 * Shows one modal panel that sells a mall entry (item, gift or chest), sells a mystery-shop entry,
 * or lets the player use an item from the backpack, depending on the parameters given to OnShow.
 * OnShow reads the id and the usage category, then looks up the mall or mystery-shop record to set
 * the buy type and the pay type. initFrame then binds widgets from either the item subtree or the
 * gift subtree, and InitText and InitBtnEvent set the labels and wire the clicks. The use, item or
 * gift view method fills in prices and limits before SetBuyBtnView lays out the buy button. The
 * plus, minus and MAX handlers keep the count in mItemNumText, recompute totals through
 * RefreshUIView, and the buy button either opens a confirmation panel, sends a store purchase
 * event, or calls UseItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using EventSystems = UnityEngine.EventSystems;

namespace DRALEBEX
{
    /// <summary>
    /// 购买物品界面
    /// </summary>
    public class PanelBuyItemView : BasePanel
    {
        #region 参数
        /// <summary>
        /// Holds the mall id for the buy modes, the mystery-shop key for BUY_MYSTERMALL, and the
        /// backpack item id for USE_ITEM, because ShowUseItemView counts the backpack by this
        /// value.
        /// </summary>
        private int mCurId;                 // 物品ID
        /// <summary>
        /// The resolved item id. ShowItemView takes it from the item record, and ShowGiftView takes
        /// it from the mall record or from the periodic item for this week; it is then sent as
        /// ItemId in the buy confirmation.
        /// </summary>
        private int mItemId;
        private int mBuyType;                   // 物品购买类型
        /// <summary>
        /// Compared against BUY_CASH. It selects the real-money purchase path in BuyItem and
        /// ShowGiftView, and it decides whether the currency icon is shown.
        /// </summary>
        private int mPayType;                   // 物品支付类型
        private float mOwnerHeroPrice;          // 英雄的价格

        /// <summary>
        /// Values compared against the mall record's storebigtype. Item uses the item layout, and
        /// the other three use the gift layout.
        /// </summary>
        public class BuyItemType
        {
            public static int Item = 6;              // 是物品
            public static int Gift = 5;              // 是礼包
            public static int Chest = 9;            // 是宝箱
            public static int TreasureChest = 10;   // 是聚宝宝箱

        }

        /// <summary>
        /// Values compared against the second OnShow parameter; OnHide resets the field to
        /// BUY_ITEM.
        /// </summary>
        public class UsageCategory
        {
            public static int BUY_ITEM = 1;                // 用于购买物品
            public static int USE_ITEM = 2;                // 仅仅用于使用物品
            public static int BUY_MYSTERMALL = 3;              // 用于购买神秘商店内物品
        }


        /// <summary>
        /// Set from m_params[1] on each show. USE_ITEM forces the item layout even when the buy
        /// type is something else.
        /// </summary>
        private int mUsageCategory = UsageCategory.BUY_ITEM;              // 用于判断界面的用途，包括购买物品和仅仅用作展示

        private string GiftName;        // 礼包名字
        /// <summary>
        /// Pay type value that triggers the store purchase flow instead of an in-game currency
        /// cost.
        /// </summary>
        private const int BUY_CASH = 3;      // 3=rmb
        #endregion

        #region UI控件参数
        /// <summary>
        /// Unit price for one purchase. The totals in the +/-/MAX handlers and in BuyItem multiply
        /// it by the count, and GetMaxNum divides the player's balance by it.
        /// </summary>
        private int CurItemPrice;//当前实际花费价格
        /// <summary>
        /// Currency id that is charged. GetMaxNum reads the balance of this currency, and it is
        /// sent as BuyType to the confirmation panel.
        /// </summary>
        private int CurItemBuyType;
        private dataconfig.x_mall_conf mItemInfo;          // 购买物品信息
        private dataconfig.x_mall_conf mGiftInfo;          // 购买礼包信息
        /// <summary>
        /// Starts as an empty record. TryGetValue in OnShow overwrites it when the mystery-shop key
        /// is found.
        /// </summary>
        private TBL.X_MysteryMall.Data.Values mMysterData = new TBL.X_MysteryMall.Data.Values();   // 神秘商店内物品数据信息 

        private MultplyItem mGiftMult;                  // 礼包物品Multply

        // 右边购买物品界面
        private GameObject mItemView;              // 物品节点（右边）
        private GameObject mGiftView;              // 礼包节点（右边）
        private Text mItemNumText;                 // 购买物品数量（右边节点）
        private GameObject mBtnAddItem;
        private GameObject mBtnDelItem;
        private Text mItemSumText;                 // 物品总价（右边）
        private Text mBtnMaxText;                   //  MAX按钮文字（右边）
        private GameObject mBtnMaxItem;                 // 点击加到最大值（右边）

        private GameObject mBtnBuyItem;                 // 购买物品按钮（右边）
        private GameObject mBitnBackImg;                // 背景界面

        private GameObject mBtnClose;                   // 关闭界面

        private GameObject mNumBg;

        private Text ItemTittle;
        private Image mItemImg;
        private Text mItemNameText;
        private Text mBtnUseTip;
        private RectTransform itemImageSize;

        private Text mPopTittle;
        private GameObject mNormalItemView;
        private GameObject mRuneView;
        private Image mRuneImage;
        private Text mRuneName;
        private Text mRuneNum;
        private Text mRuneAttruibute;
        private Text mTipRuneAttribute;
        private Text mTipRuneValue;

        private Transform mRightTopIcon;

        private Text mGiftDecText;               // 礼包描述（右边）
        private Text mGiftNumText;               // 购买礼包数量（右边）
        private Text mGiftSumText;               // 礼包总价（右边）
        private Text mGiftItemDesc;             // 正在购买xxxx
        private GameObject mBtnDelGift;                 // 减少礼包（右边）
        private GameObject mBtnAddGift;                 // 添加礼包
        private GameObject mBtnBuyGift;                 // 购买礼包按钮（右边）
        /// <summary>
        /// MultplyItem on the gift list container, fetched lazily on the first UpdateGiftItem call
        /// and reused after that.
        /// </summary>
        private MultplyItem mGiftItem;                  // 礼包物品item
        private GameObject mGiftItemContains;
        private GameObject mGiftItemPanel;
        private Image mPayTypeImg;                        // 货币图片
        /// <summary>
        /// Parallel lists: index i of both describes one non-empty package slot. They are refilled
        /// in ShowGiftView and read by CreateGiftItem.
        /// </summary>
        private List<int> mGiftItemIdList;
        private List<int> mGiftItemNumList;

        /// <summary>
        /// Ratio of discount price to original price, e.g. 80/100 gives 0.8; stays 0 when there is
        /// no discount and is reset in OnHide.
        /// </summary>
        private float mGiftDiscount;
        private int LastPrice;          //上一次购买价格（当前商店内不同国家的价格）
        private Image mGiftImg;
        /// <summary>
        /// When true, the panel allows a single purchase. SetBuyBtnView then centres the buy button
        /// and hides the quantity controls.
        /// </summary>
        private bool isOne;
        TBL.X_Item.Data.Values giftItem = null;//图标也没关系
        TBL.X_Package.Data.Values PackageItem = null;//游戏内和图标完全不同的语言描述
        /// <summary>
        /// Guards Dispose so that repeated calls return without releasing widgets a second time.
        /// </summary>
        private bool mDisposed;

        #endregion

        #region 数据参数
        /// <summary>
        /// Captured once when the panel is constructed, and used for balances, purchase limits and
        /// ownership checks.
        /// </summary>
        DataPlayerInfo mPlayerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;    // 玩家数据
        private int mItemNum = 1;                    // 物品数量
        /// <summary>
        /// Upper bound for the plus button. It starts at 999 and is reset to 999 in OnHide, and
        /// each show narrows it from purchase limits, affordability or the backpack count.
        /// </summary>
        private int mMaxNum = 999;                   // 最大数量
        #endregion

        public PanelBuyItemView()
        {
            panelType = EPanelType.Content;
            // Registers the prefab path that the base panel loads. Init then looks up the first
            // nodes by name inside that prefab.
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BUYITEM_PATH);
        }

        public override void Init()
        {
            // These four nodes exist in both layouts. The layout-specific widgets are bound later
            // in initFrame, once the buy type is known.
            mItemView = FindChildObj("BuyItem");
            mGiftView = FindChildObj("BuyGift");
            mBitnBackImg = FindChildObj("backImage");
            mBtnClose = FindChildObj("BtnClose");
            mGiftItemIdList = new List<int>();
            mGiftItemNumList = new List<int>();
        }

        public override void InitEvent()
        {

        }


        #region 刚进来---按钮事件


        /// <summary>
        /// 初始化页面按钮响应事件
        /// </summary>
        void InitBtnEvent()
        {
            //左边按钮添加事件
            UGUIClickHandler.Get(mBtnDelItem).RemoveAllHandler(true);
            // Every handler is cleared before it is added. OnShow calls this on each show, so
            // without the clear one click would run the same handler several times.
            UGUIClickHandler.Get(mBtnDelItem).onPointerClick += OnDelBtnClick;

            UGUIClickHandler.Get(mBtnAddItem).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnAddItem).onPointerClick += OnAddBtnClick;

            UGUIClickHandler.Get(mBtnMaxItem).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnMaxItem).onPointerClick += OnMaxBtnClick;

            //购买物品按钮
            UGUIClickHandler.Get(mBtnBuyItem).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnBuyItem).onPointerClick += OnClickDiamondBtn;

            // A click on the backdrop and a click on the close button both go to ClosePanel.
            UGUIClickHandler.Get(mBitnBackImg).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBitnBackImg).onPointerClick += ClosePanel;

            UGUIClickHandler.Get(mBtnClose).onPointerClick += ClosePanel;
        }

        /// <summary>
        /// 初始化右边界面
        /// </summary>
        void initFrame()
        {
            ItemTittle = this.GetChildUIScript<Text>("Bg/root/ItemTittle");
            mRightTopIcon = FindChild("Bg/RightIcon");
            // The item layout is used for plain items and for every USE_ITEM show. Gift, chest and
            // treasure-chest entries use the gift layout. Any other buy type leaves the widgets
            // unbound.
            if (mBuyType == BuyItemType.Item || mUsageCategory == UsageCategory.USE_ITEM)
            { 
                // In use-only mode the price, the currency icon, the description and the buy
                // caption are hidden, and the use tip is shown in their place.
                bool OnlyUseItem = mUsageCategory == UsageCategory.USE_ITEM;


                mBtnUseTip = this.GetChildUIScript<Text>("BuyItem/BtnBuyItem/UseTip");

                mItemNumText = this.GetChildUIScript<Text>("BuyItem/TextNum");
                mNumBg = FindChildObj("BuyItem/Image");

                mPopTittle = this.GetChildUIScript<Text>("BuyItem/ItemBigBorder/TextName");
                mItemNameText = this.GetChildUIScript<Text>("BuyItem/ItemBigBorder/ItemImg/Text");

                mItemSumText = this.GetChildUIScript<Text>("BuyItem/BtnBuyItem/SumNum");
                mBtnAddItem = FindChildObj("BuyItem/BtnAdd");
                mBtnDelItem = FindChildObj("BuyItem/BtnDel");
                mItemImg = this.GetChildUIScript<Image>("BuyItem/ItemBigBorder/ItemImg");
                itemImageSize = this.GetChildUIScript<RectTransform>("BuyItem/ItemBigBorder/ItemImg");

                mBtnMaxItem = FindChildObj("BuyItem/BtnMax");
                mBtnMaxText = this.GetChildUIScript<Text>("BuyItem/BtnMax/Text");

                mBtnBuyItem = FindChildObj("BuyItem/BtnBuyItem");
                mPayTypeImg = this.GetChildUIScript<Image>("BuyItem/BtnBuyItem/PointImg");
                mNormalItemView = FindChildObj("BuyItem/ItemBigBorder");
                mRuneView = FindChildObj("BuyItem/RuneView");
                mRuneImage = mRuneView.GetChildUIScript<Image>("RuneImage");
                mRuneName = mRuneView.GetChildUIScript<Text>("RuneName");
                mRuneNum = mRuneView.GetChildUIScript<Text>("RuneNum");
                mRuneAttruibute = mRuneView.GetChildUIScript<Text>("RuneAttribute");
                mRuneAttruibute.SetTextById(30418);

                mGiftItemDesc = this.GetChildUIScript<Text>("BuyItem/ItemDesc");
                // Chooses the title text id: 182 in use-only mode, 30329 otherwise.
                int nameID = mUsageCategory == UsageCategory.USE_ITEM ? 182 : 30329;
                ItemTittle.SetTextById(nameID);
                UIGlobalFunction.Instance.SetTitleIconSize(ItemTittle, mRightTopIcon, 40);
                mPayTypeImg.gameObject.SetActive2(!OnlyUseItem);
                mItemSumText.gameObject.SetActive2(!OnlyUseItem);
                mGiftItemDesc.gameObject.SetActive2(!OnlyUseItem);

                this.FindChildObj("BuyItem/BtnBuyItem/Text").gameObject.SetActive2(!OnlyUseItem);
                mBtnUseTip.gameObject.SetActive2(OnlyUseItem);

            }
            else if (mBuyType == BuyItemType.Gift || mBuyType == BuyItemType.Chest || mBuyType == BuyItemType.TreasureChest)
            {
                mGiftDecText = this.GetChildUIScript<Text>("BuyGift/GiftDec");
                mItemNumText = this.GetChildUIScript<Text>("BuyGift/GiftNum");
                // The gift quantity starts at 1. The same Text is stored in mItemNumText, so the
                // shared +/-/MAX handlers work on it.
                mItemNumText.SetText("1");
                mNumBg = FindChildObj("BuyGift/Image");
                mItemSumText = this.GetChildUIScript<Text>("BuyGift/BtnBuyGift/SumNum");
                mGiftItemDesc = this.GetChildUIScript<Text>("BuyGift/GiftItems");
                mBtnAddItem = FindChildObj("BuyGift/BtnAdd");
                mBtnDelItem = FindChildObj("BuyGift/BtnDel");
                mBtnBuyGift = FindChildObj("BuyGift/BtnBuyGift");
                mBtnMaxItem = FindChildObj("BuyGift/BtnMax");
                mBtnMaxText = this.GetChildUIScript<Text>("BuyGift/BtnMax/Text");

                mGiftItemContains = FindChildObj("BuyGift/GiftList/GiftKistContains");
                // The buy button in this layout is stored both as mBtnBuyItem and as mBtnBuyGift.
                // The shared click wiring and SetBuyBtnView go through mBtnBuyItem.
                mBtnBuyItem = FindChildObj("BuyGift/BtnBuyGift");
                mPayTypeImg = this.GetChildUIScript<Image>("BuyGift/BtnBuyGift/PointImg");
                mGiftImg = this.GetChildUIScript<Image>("BuyGift/GiftImg");
                mGiftItemPanel = FindChildObj("BuyGift/GiftList");
            }
        }

        /// <summary>
        /// 初始化语言使用
        /// </summary>
        void InitText()
        {
            // mBtnMaxItem must already be bound by initFrame; InitText runs after it in OnShow.
            mBtnMaxItem.GetChildUIScript<Text>("Text").SetTextByUpperChar(3035, false);

            // Caption text id for the buy button: 79 by default, 9619 for treasure chests.
            int tmpInt = 79;
            if (mBuyType == BuyItemType.TreasureChest)
            {
                tmpInt = 9619;
            }
            mBtnBuyItem.GetChildUIScript<Text>("Text").SetTextByUpperChar(tmpInt, false);

            // mBtnUseTip is bound only in the item layout, so the gift layout skips this step.
            if (mBtnUseTip != null)
                mBtnUseTip.SetTextById(178);
        }

        /// <summary>
        /// 点击返回按钮
        /// </summary>
        public override void OnBack()
        {
        }

        public override void OnDestroy()
        {
            // Removes the click handlers added in InitBtnEvent, so they no longer reach this panel
            // after it is destroyed.
            UGUIClickHandler.Get(mBtnDelItem).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnAddItem).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnMaxItem).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnBuyItem).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBitnBackImg).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler(true);
        }

        public override void OnHide()
        {
            // Clears per-show state so that the next OnShow starts from the defaults: no discount,
            // a limit of 999, multi-count layout and buy mode.
            mGiftMult = null;
            mOwnerHeroPrice = 0;
            GiftName = string.Empty;
            mMaxNum = 999;
            mGiftDiscount = 0;
            isOne = false;
            mUsageCategory = UsageCategory.BUY_ITEM;    // 默认是用于购买界面
            UGUIClickHandler.Get(mBtnDelItem).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnAddItem).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnMaxItem).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnBuyItem).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBitnBackImg).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler(true);
        }

        public override void OnShow()
        {

            // 获取传入参数
            mCurId = (int)m_params[0];                   // 传入参数物品ID
            // The caller must pass at least two parameters: the id first, then one of the
            // UsageCategory values.
            mUsageCategory = (int)m_params[1];                         // 界面用途


            // 数据初始化
            // 判断商品类型，是物品还是宝箱
            mGiftInfo = UIGlobalFunction.Instance.GetMallItemById(mCurId);
            // The mall record is used unless the mystery-shop mode is requested. In that case the
            // mystery-shop table supplies the currency id and the entry is always shown with the
            // item layout.
            if (mGiftInfo != null && mUsageCategory != UsageCategory.BUY_MYSTERMALL)
            {
                // 物品类型
                mBuyType = mGiftInfo.storebigtype;
                // 购买支付方式
                mPayType = mGiftInfo.initialbuy_type[0];
            }
            else if (mUsageCategory == UsageCategory.BUY_MYSTERMALL && TBL.X_MysteryMall.Data.map.TryGetValue(mCurId, out mMysterData))
            {
                mPayType = mMysterData.consume_item_id;         //---也可以有折扣价
                mBuyType = BuyItemType.Item;
            }

            // 初始化页面
            initFrame();
            // The currency icon is hidden for cash purchases and in use-only mode. ShowBuyItemView
            // and SetBuyBtnMiddle later read its active state to position the price.
            bool OnlyUseItem = mUsageCategory == UsageCategory.USE_ITEM;              // 用于控制界面的切换
            mPayTypeImg.gameObject.SetActive2(mPayType != BUY_CASH && !OnlyUseItem);
            // The order matters here: initFrame binds the widgets that InitText and InitBtnEvent
            // use, and the view methods set isOne before SetBuyBtnView reads it.
            InitText();
            InitBtnEvent();

            //注意，新的购买界面，可以仅仅用于查看.........

            if (mUsageCategory == UsageCategory.USE_ITEM)
            { 
                //使用道具界面UI
                ShowUseItemView();
            }
            else
            {
                //购买物品界面UI
                ShowBuyItemView();
            }

            // Runs last because isOne is decided only inside ShowBuyItemView or ShowUseItemView.
            SetBuyBtnView();

        }

        //---仅仅用于使用道具界面UI
        void ShowUseItemView()
        {
            // Use mode always shows the quantity controls, and the count is limited by how many of
            // the item are in the backpack.
            isOne = false;

            mItemView.SetActive2(true);
            mGiftView.SetActive2(false);
            // The limit and the starting count are the same backpack count. For example, with 4
            // owned the panel opens at 4, minus lowers it toward 1 and plus cannot go above 4.
            mMaxNum = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetBackPackItemCountById(mCurId);
            int nowNum = mPlayerInfo.GetBackPackItemCountById(mCurId);
            mItemNumText.SetText(nowNum);//背包中拥有的物品数量

            TBL.X_Item.Data.Values itemData;
            // If the item table has no entry for the id, the icon, name and title keep whatever
            // they showed before.
            if (TBL.X_Item.Data.map.TryGetValue(mCurId, out itemData))
            {
                SetNormalView(itemData);
                string name = itemData.name.GetStringById();
                mPopTittle.SetText(name);

            }


        }

        //---按钮中间对齐
        void SetBuyBtnMiddle()
        {
            // Centres the currency icon plus the price text as one group. For example, text 80
            // wide and icon 40 wide make a group 120 wide, so half is 60 and the icon x is 20 - 60
            // = -40. With a 200-wide text rect the text x is 100 - (60 - 60) = 100.
            float width = mItemSumText.preferredWidth;
                                                              // 获取信Text的宽度
            float rectwidth = ((Graphic)mItemSumText).rectTransform.rect.width;
            // 获取图片的宽度
            float imagewidth = ((Graphic)mPayTypeImg).rectTransform.rect.width;
            //左边界
            width = width + imagewidth;
            float halfwidth = width / 2;
            float imageX = (imagewidth / 2) - halfwidth;
            float textx = (rectwidth / 2) - (halfwidth - 60);


            // Without the icon, only the text is centred. For example, with a 200-wide rect and
            // 80-wide text, x = 100 - 40 = 60.
            if (!((Component)mPayTypeImg).gameObject.activeSelf)
            {
                float x = ((rectwidth) / 2) - (mItemSumText.preferredWidth / 2);
                ((Component)mItemSumText).transform.SetAnchoridPositionX(x);
            }
            else
            {
                ((Component)mPayTypeImg).transform.SetAnchoridPositionX(imageX);
                ((Component)mItemSumText).transform.SetAnchoridPositionX(textx);
            }
        }


        //------双击直接购买界面UI处理
        void ShowBuyItemView()
        {
            // The show methods run first because they set CurItemPrice and CurItemBuyType, and
            // GetMaxNum reads both of them below.
            if (mBuyType == BuyItemType.Item)
            {
                // 显示物品
                ShowItemView();
            }
            else
            {
                // 显示礼包
                ShowGiftView();
            }


            // Cash purchases are limited to one per confirmation.
            if (mPayType == BUY_CASH)
            {
                isOne = true;
            }
            else
            {   // 通过界面传值，判断点击的是什么类型礼包
                // 判断是否有超出购买次数
                if (mGiftInfo != null && mUsageCategory != UsageCategory.BUY_MYSTERMALL)
                {
                    // For limited goods the maximum is the remaining allowance, capped by what the
                    // player can afford. For example, a limit of 5 with 2 already bought and 10
                    // affordable gives min(3, 10) = 3. When the limit is exactly 1 the
                    // single-purchase layout is used.
                    if (mGiftInfo.buy_limit_type != 0)
                    {
                        int maxnum = mGiftInfo.buy_limit_num;
                        int limitnum = mPlayerInfo.GetLimitGoodsNum(mGiftInfo.id);
                        int curmaxnum = GetMaxNum();
                        mMaxNum = maxnum - limitnum;
                        mMaxNum = mMaxNum <= curmaxnum ? mMaxNum : curmaxnum;
                        // 表示购买界面只能有一个
                        isOne = maxnum == 1;
                    }
                    else
                        mMaxNum = GetMaxNum();
                }
                else if (mUsageCategory == UsageCategory.BUY_MYSTERMALL && mMysterData != null)
                {
                    // The mystery shop always uses its own buy_times limit and the sold count for
                    // this entry, capped by affordability in the same way.
                    int maxnum = mMysterData.buy_times;
                    int limitnum = mPlayerInfo.GetMysterMallisBeenSell(mMysterData.id);
                    int curmaxnum = GetMaxNum();
                    mMaxNum = maxnum - limitnum;
                    mMaxNum = mMaxNum <= curmaxnum ? mMaxNum : curmaxnum;
                    // 表示购买界面只能有一个
                    isOne = maxnum == 1;
                }
            }

        }

        /// <summary>
        /// Anchored positions in the prefab: the button moves to x 0 when only one purchase is
        /// allowed, and otherwise sits at x 427 next to the quantity controls.
        /// </summary>
        void SetBuyBtnView()
        {
            // 重新设置按钮居中，设置为显示一个数量的购买按钮
            Vector2 vec = isOne ? new Vector2(0, -320) : new Vector2(427, -320);
            this.mBtnBuyItem.transform.SetAnchoridPosition(vec);
            // 设置Max隐藏
            mBtnMaxItem.SetActive2(!isOne);
            // 设置实际按钮隐藏
            mBtnDelItem.SetActive2(!isOne);
            mBtnAddItem.SetActive2(!isOne);
            mNumBg.SetActive2(!isOne);
            mItemNumText.gameObject.SetActive2(!isOne);
        }
        #endregion 刚进来

        #region 显示物品界面

        /// <summary>
        /// 根据参数返回物品价格
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        int GetItemPriceById(int id)
        {
            // Returns 100 for any id.
            int itemPrice = 100;

            return itemPrice;

        }

        /// <summary>
        /// 常规的道具界面
        /// </summary>
        void ShowItemView()
        {
            mItemView.SetActive2(true);
            mGiftView.SetActive2(false);
            // In the mystery shop the price, discount, item and currency come from the
            // mystery-shop record; otherwise they come from the first entries of the mall record
            // arrays.
            bool mysterMall = mUsageCategory == UsageCategory.BUY_MYSTERMALL;

            //标记是否神秘商店消耗
            mItemInfo = UIGlobalFunction.Instance.GetMallItemById(mCurId);
            mItemNumText.SetText("1");

            mBtnMaxText.SetTextById(3035);

            int price = mysterMall ? mMysterData.consume_item_count : mItemInfo.initialbuy_cnt[0];
            int discountPrice = mysterMall ? mMysterData.consume_item_discount : mItemInfo.discountbuy_cnt[0];
            int itemid = mysterMall ? mMysterData.item_id : mItemInfo.itemid;
            CurItemBuyType = mysterMall ? mMysterData.consume_item_id : mItemInfo.initialbuy_type[0];

            // The discount is applied only when it is non-zero and differs from the list price.
            // For example, 100 with discount 80 gives 80, and 100 with discount 0 gives 100.
            if (discountPrice == 0 || discountPrice == price)
            {
                CurItemPrice = price;
            }
            else
            {
                CurItemPrice = discountPrice;
            }

            

            // The icon sprite comes from mPayType here, while the gift view uses CurItemBuyType.
            mPayTypeImg.sprite = UIGlobalFunction.Instance.GetIconByItemId(mPayType);

            string largeImgName = string.Empty;                 // 物品名字
            // 根据配置表查询信息
            TBL.X_Item.Data.Values data =UIGlobalFunction.Instance.GetItemInfoById(itemid);
            mItemId = data.id;
            largeImgName = data.name.GetStringById();

            mGiftItemDesc.SetTextById(data.description);
            mPopTittle.SetText(largeImgName);

            // A unit price of 0 is shown as the localized string with id 30342 instead of the
            // number.
            mItemSumText.SetText(CurItemPrice == 0 ? 30342.GetStringById() : CurItemPrice.ToString());

            // Runs after the price text is set, because the centring uses the text's preferred
            // width.
            SetBuyBtnMiddle();

            // Items with features_type 15 use the rune layout; every other value uses the
            // icon-and-name layout.
            if (data.features_type == 15)
            {
                SetRuneView(data);
            }
            else
            {
                SetNormalView(data);
            }
        }

        //--- 设置普通界面（非符文）
        void SetNormalView(TBL.X_Item.Data.Values ItemData)
        {
            mNormalItemView.SetActive2(true);
            mRuneView.SetActive2(false);

            // The icon loads through mIconLoader, so the image can change after this method
            // returns.
            mIconLoader.AddLoadIcon(mItemImg, ItemData.id);
            mItemNameText.SetTextById(ItemData.name);

        }

        //--设置符文界面
        void SetRuneView(TBL.X_Item.Data.Values ItemData)
        {
            mNormalItemView.SetActive2(false);
            mRuneView.SetActive2(true);

            int runeID = ItemData.id;//itemid 就是相关符文ID

            TBL.X_Rune.Data.Values runeData;
            if (TBL.X_Rune.Data.map.TryGetValue(runeID, out runeData))
            {
                // The item id is also used as the rune key. The owned count is put into the format
                // string with id 30454.
                int runeNum = mPlayerInfo.GetRuneOwnNumber(runeID);
                mRuneNum.SetText(string.Format(30454.GetStringById(),runeNum));//背包中拥有的物品数量
                mRuneName.SetTextById(runeData.name);

                mIconLoader.AddLoadIcon(mRuneImage, runeData.id);
                // There is one row per fn_value entry, looked up by the numbered child names
                // RuneAttributeDesc1, RuneAttributeValue1 and so on. The loop stops at the first
                // number that has no such child.
                for (int i = 0; i < runeData.fn_value.Length; i++)//2.4----->add 属性描述
                {
                    mTipRuneAttribute = this.GetChildUIScript<Text>("BuyItem/RuneView/RuneAttributeDesc" + (i + 1));
                    mTipRuneValue = this.GetChildUIScript<Text>("BuyItem/RuneView/RuneAttributeValue" + (i + 1));
                    if (mTipRuneAttribute == null || mTipRuneValue == null) break;

                    float Atype = runeData.fn_value_type[i];
                    float Avalue = runeData.fn_value[i];
                    float Atype2 = runeData.fn_type[i];

                    // A value type of 0 hides that attribute row, so unused slots in the rune
                    // record leave no empty lines.
                    if (Atype != 0)
                    {
                        ((Component)mTipRuneAttribute).gameObject.SetActive(true);
                        ((Component)mTipRuneValue).gameObject.SetActive(true);

                        mTipRuneAttribute.SetTextById(runeData.fn_desciption[i]);

                        string numberValue = UIGlobalFunction.Instance.GetRuneAttruibuteStr((int)Atype, (int)Atype2, Avalue);

                        mTipRuneValue.SetText(numberValue);

                    }
                    else
                    {
                        mTipRuneAttribute.gameObject.SetActive2(false);
                        mTipRuneValue.gameObject.SetActive2(false);
                    }

                }
            }
        }

        /// <summary>
        /// 根据物品ID获取到当前物品的位置
        /// </summary>
        /// <param name="groupId">物品ID</param>
        /// <returns></returns>
        int GetItemIndexByTimteStamp(int groupId)
        {
            // 获取时间戳
            uint currtime = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
            // 一周时间长度
            uint weekLength = 7 * 24 * 3600;
            // 获取当前周
            uint currNum = currtime / weekLength;

            // 获取到物品的数量
            int groupNum = X_PeriodMallItemConfig.GetGroupNum(groupId);

            // 获取物品当前ID
            int itemNum = (int)currNum % groupNum;

            return itemNum;

        }
        #endregion

        #region 显示礼包界面
        /// <summary>
        /// 礼包界面
        /// </summary>
        void ShowGiftView()
        {
            // 判断是否是一个周期性礼包
            dataconfig.x_mall_conf data = UIGlobalFunction.Instance.GetMallItemById(mCurId);

            mItemId = 0;

            // special_type 1 marks a rotating entry. The week index is zero-based, while
            // GetMallItmeById is given index + 1.
            if (data.special_type == 1)
            {
                // 周期性物品
                // 根据物品ID，获取该物品
                int currindex = GetItemIndexByTimteStamp(data.itemid);

                // 获取到当前物品
                TBL.X_PeriodMallItem.Data.Values periodItem = X_PeriodMallItemConfig.GetMallItmeById(data.itemid, currindex + 1);
                mItemId = periodItem.item_id;

            }
            else
            {
                mItemId = data.itemid;
            }

            // 获取物品价格        

            giftItem = UIGlobalFunction.Instance.GetItemInfoById(mItemId);
            // These prices come from mGiftInfo, which OnShow loaded with the same id as data.
            int price = mGiftInfo.initialbuy_cnt[0];
            int discountPrice = mGiftInfo.discountbuy_cnt[0];
            // When a discount exists, both the price and the currency switch to the discount
            // columns, and the ratio is kept. For example, 80 of 100 gives a price of 80 and a
            // ratio of 0.8.
            if (discountPrice == 0)
            {
                CurItemPrice = price;
                CurItemBuyType = mGiftInfo.initialbuy_type[0];
            }
            else
            {
                CurItemPrice = discountPrice;
                CurItemBuyType = mGiftInfo.discountbuy_type[0];
                mGiftDiscount = (float)(discountPrice) / price;
            }

                // When the item is a package, its non-zero slots fill the parallel id/count lists
                // and a list of contents is shown. Otherwise one large icon is shown.
                if (TBL.X_Package.Data.map.TryGetValue(mItemId, out PackageItem))
                {
                    mGiftItemIdList.Clear(); mGiftItemNumList.Clear();
                    // 当前ID是一个组
                    for (int i = 0; i < PackageItem.item_id.Length; i++)
                    {
                        int itemid = PackageItem.item_id[i];
                        if (itemid != 0)
                        {
                            mGiftItemIdList.Add(itemid);
                            mGiftItemNumList.Add(PackageItem.item_num[i]);
                        }
                    }

                    // For items with features_type 9 the unit price becomes the x of
                    // GetGiftPriceWithoutOwner, replacing the table price.
                    if (giftItem != null && giftItem.features_type == 9)
                    {
                        CurItemPrice = UIGlobalFunction.Instance.GetGiftPriceWithoutOwner(data).x;
                    }


                    mGiftImg.gameObject.SetActive(false);
                    mGiftItemPanel.SetActive(true);
                    // 有礼包按钮
                    UpdateGiftItem();

                }
                else
                {
                    // 如果礼包Item大于0个
                    if (giftItem != null)
                    {
                      
                        // 如果只含有一个物品
                        mGiftItemPanel.SetActive(false);
                        mGiftImg.gameObject.SetActive(true);
                        // Mall entries with storebigtype 9 take their image from the daily-award
                        // icon set; other entries go through the icon loader.
                        if (data.storebigtype == 9)
                        {
                            mGiftImg.sprite = UIGlobalFunction.Instance.GetDailyAwardIconById(giftItem.icon);
                        }
                        else
                        {
                            mIconLoader.AddLoadIcon(mGiftImg, giftItem.id);
                        }
                    }
                    
                }
            
            if(giftItem != null && PackageItem!=null)
            {
                // When a package record exists, the description is filled with the count from the
                // first package slot. RefreshUIView later multiplies that count by the chosen
                // quantity.
                mGiftDecText.SetTextById(giftItem.description,PackageItem.item_num[0].ToString());
            }
            else if (giftItem != null)
            {
                mGiftDecText.SetTextById(giftItem.description);
            }
            mPayTypeImg.sprite = UIGlobalFunction.Instance.GetIconByItemId(CurItemBuyType);

            mGiftItemDesc.SetText(GiftName);

            // 设置默认显示界面
            mItemView.SetActive2(false);
            mGiftView.SetActive2(true);

            string largeImgName = string.Empty;
            largeImgName = giftItem != null ? giftItem.name.GetStringById() : string.Empty;
            ItemTittle.SetTextByUpperChar(largeImgName.ToUpper());
            UIGlobalFunction.Instance.SetTitleIconSize(ItemTittle, mRightTopIcon, 40);

            // Cash entries show the store's price string for the matching recharge product instead
            // of a number. If no recharge record exists, the sum text is left unchanged.
            if (mPayType == BUY_CASH)
            {
                // 获取物品产品ID
                TBL.X_Recharge.Data.Values rechargeData = UIGlobalFunction.Instance.GetRechargeDataByItem(mCurId);

                if (rechargeData != null)
                {
                    string productID = PurchaseLogic.Current.GetProductID(rechargeData);
                    mItemSumText.SetText(PurchaseLogic.Current.GetProductPrice(productID));

                }

            }
            else
            {
                mItemSumText.SetText(CurItemPrice == 0 ? 30342.GetStringById() : CurItemPrice.ToString());
            }

            SetBuyBtnMiddle();

            // The quantity is reset to 1 at the end, so the +/-/MAX handlers start counting from
            // 1.
            mItemNumText.SetText("1");      // 默认设置为1

        }
        #endregion

        #region 按钮点击事件

        /// <summary>
        /// 点击减号按钮
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool OnDelBtnClick(GameObject obj, EventSystems.PointerEventData data)
        {
            // 判断当前是否小于最小值
            int nowNum = System.Convert.ToInt32(mItemNumText.text);
            // The count never drops below 1. Each step recomputes the total from the unit price,
            // e.g. 3 × 50 = 150 becomes 2 × 50 = 100.
            if (nowNum > 1)
            {
                int changNum = nowNum - 1;
                int changePrice = changNum * CurItemPrice;//single price*num;so we can get currentPrice

                // 改变UI界面
                RefreshUIView(changNum, changePrice);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 点击添加按钮
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool OnAddBtnClick(GameObject obj, EventSystems.PointerEventData data)
        {
            // 判断当前是否小于最大值
            int nowNum = System.Convert.ToInt32(mItemNumText.text);

            // 获取到最大值
            if (nowNum < mMaxNum)
            {
                int changNum = nowNum + 1;
                int changePrice = changNum * CurItemPrice;

                // 改变UI界面
                RefreshUIView(changNum, changePrice);

                return true;
            }
            return false;

        }

        /// <summary>
        /// 点击MAX按钮
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool OnMaxBtnClick(GameObject obj, EventSystems.PointerEventData data)
        {
            // 获取最大值
            int nowNum = mMaxNum;
            int changePrice = nowNum * CurItemPrice;

            // 改变UI界面
            RefreshUIView(nowNum, changePrice);
            return true;
        }


        /// <summary>
        /// 根据当前数量刷新页面UI
        /// </summary>
        /// <param name="mNowNum"></param>
        /// <param name="mNowSumPrice"></param>
        void RefreshUIView(int mNowNum, int mNowSumPrice)
        {
            // 设置UI
            mItemNumText.SetText(mNowNum.ToString());
            // Runs before SetBuyBtnMiddle because the centring depends on the new text width.
            mItemSumText.SetText(mNowSumPrice.ToString());
            SetBuyBtnMiddle();

            // The description and the gift list are refreshed only when ShowGiftView has loaded an
            // item record into giftItem.
            if (giftItem == null)
            {
                return;
            }

            //更新数量
            if (PackageItem!=null)
            {
                mGiftDecText.SetTextById(giftItem.description,(mNowNum * PackageItem.item_num[0]).ToString());
            }
            else
            {
                mGiftDecText.SetTextById(giftItem.description);
            }

            // Rebuilds the list so that each content row shows the new count multiplied by its
            // slot count.
            UpdateGiftItem();

        }
        #endregion

        private int GetMaxNum()
        {
            // Returns how many units the player's balance in CurItemBuyType covers, and never less
            // than 1. For example, 250 with a price of 100 gives 2, 50 gives 0 which becomes 1,
            // and a price of 0 also gives 1, which avoids dividing by zero.
            int mMyHave = mPlayerInfo.GetNowMoney(CurItemBuyType); //玩家拥有metal，silver,carb
            if (CurItemPrice == 0)
            {
                return 1;
            }
            int mBuyItemMaxNum = mMyHave / CurItemPrice;
            return mBuyItemMaxNum == 0 ? 1 : mBuyItemMaxNum;
        }

        #region 右边按钮公共事件
        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool ClosePanel(GameObject obj, EventSystems.PointerEventData data)
        {
            // Pops this panel off the UI stack. OnHide then clears the handlers and the per-show
            // state.
            UIPanelManager.HidePanelByTypeFromStack(this);
            return true;
        }
        #endregion

        #region 购买按钮

        bool OnClickDiamondBtn(GameObject obj, EventSystems.PointerEventData data)
        {
            // Both buy modes go through BuyItem. Use mode consumes the count shown, which is
            // limited by the backpack count.
            if (mUsageCategory == UsageCategory.BUY_ITEM || mUsageCategory == UsageCategory.BUY_MYSTERMALL)
            {
                return BuyItem();
            }
            else
            {
                int nowNum = System.Convert.ToInt32(mItemNumText.text);
                return UIGlobalFunction.Instance.UseItem(mCurId, nowNum);
            }
        }

        bool BuyItem()
        {
            // Cash purchases send a "Buy" event with the store product id, price and money type,
            // then hide this panel whether or not a recharge record was found.
            if (mPayType == BUY_CASH)
            {
                RechargeListItemDesc itemdesc = new RechargeListItemDesc();

                TBL.X_Recharge.Data.Values rechargeData = UIGlobalFunction.Instance.GetRechargeDataByItem(mCurId);
                if (rechargeData != null)
                {
                    itemdesc.RechargeItemID = PurchaseLogic.Current.GetProductID(rechargeData);
                    itemdesc.RechargeItemPrice = rechargeData.money;
                    itemdesc.MoneyType = rechargeData.money_type;
                    E_PurchaseEvent.sNotifier.DispatchCmd("Buy", itemdesc);
                }

                //玩家充值界面在R上边,显示后,本界面被覆盖了
                UIPanelManager.HidePanelByTypeFromStack(this);
                return true;

            }

            // 获取购买数量,赤铁矿,银矿，钻石物品类型处理
            int mBuyNum = System.Convert.ToInt32(mItemNumText.text);
            // 有足够钱购买,获取购买数量
            int buyPrice = mBuyNum * CurItemPrice;

            // A total of zero shows the tip with string id -50 and keeps the panel open, except
            // when mCurId is 1000.
            if (buyPrice == 0 && mCurId != 1000)
            {
                UIPanelManager.ShowTipsWithText((-50).GetStringById());
                return false;
            }
            else
            {
                // The confirmation panel receives the count, currency, mall id and resolved item
                // id. The item type is MALL, or MYSTERMALL for the mystery shop.
                BuyItemTipsParm parm = BuyItemTipsParm.Get();
                parm.BuyNum = mBuyNum;
                parm.BuyType = CurItemBuyType;
                parm.MallId = mCurId;
                parm.ItemId = mItemId;
                parm.ItemType = PanelBuyItemTipsView.ItemType.MALL;

                //判断是购买神秘商店物品界面
                if (mUsageCategory == UsageCategory.BUY_MYSTERMALL)
                    parm.ItemType = PanelBuyItemTipsView.ItemType.MYSTERMALL;

                UIPanelManager.ShowBuyItemTips(parm);

                //购买界面在H上边,确认完成后,本界面被覆盖了
                UIPanelManager.HidePanelByTypeFromStack(this);
                return true;
            }
        }

        #endregion

        #region 刚开始的礼包物品


        /// <summary>
        /// 刷新礼包物品item
        /// </summary>
        void UpdateGiftItem()
        {
            // Looks up the child at BuyGift/GiftList/GiftListContains, a different path from the
            // one bound to mGiftItemContains in initFrame.
            GameObject GiftList_Content = FindChildObj("BuyGift/GiftList/GiftListContains");

            var rect = GiftList_Content.GetComponent<RectTransform>();

            if (mGiftItem == null)
                mGiftItem = GiftList_Content.GetComponent<MultplyItem>();
            
            // With three or fewer entries the pivot is bottom-centre so the row stays centred;
            // with more, it is bottom-left so the list grows from the left.
            if (mGiftItemIdList.Count <= 3)
            {
                rect.pivot = new Vector2(0.5f, 0f);
            }
            else
            {
                rect.pivot = new Vector2(0f, 0f);
            }

            // Creates one row per package slot and calls CreateGiftItem with each row's transform
            // and index.
            mGiftItem.SetAndExeOnInit(mGiftItemIdList.Count, CreateGiftItem);


        }
        #endregion

        #region 礼包等共用代码

        /// <summary>
        /// 创建礼包中的物品
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="index"></param>
        void CreateGiftItem(UnityEngine.Transform trans, int index)
        {
            // 如果数据为一个道具，只显示道具物品，不考虑例如卡片等
            int tmpID = mGiftItemIdList[index];
            // Each row first resets to the hero-image style, with the owned marker hidden and the
            // name background shown. Reused rows do not keep the state of a previous entry.
            TBL.X_Item.Data.Values data;

            GiftListItemDesc tmpObj = trans.GetComponent<GiftListItemDesc>();
            // 首先隐藏所有的物品，
            tmpObj.mItemView.SetActive(false);
            tmpObj.mHeroImg.gameObject.SetActive(true);
            tmpObj.mOwnerOgj.SetActive(false);
            tmpObj.mOwnerText.SetTextById(30312);
            tmpObj.mNameBg.SetActive2(true);

            // 通过配置表查找到当前物品信息
            if (TBL.X_Item.Data.map.TryGetValue(tmpID, out data))
            {
                // 判断物品的类型，物品，英雄，皮肤三种，需要初始化不同的UI
                int nameID = 0;

                //------------以下处理从CSV配表中直接判断物品类型---------------------

                //-----------皮肤界面获取---------------
                if (data.features_type == 11)
                {
                    // features_type 11 uses skin data: the image is loaded by hero and skin id,
                    // and the owned marker appears if the player has that skin. A missing skin
                    // record gives hero id 0 and name id 0.
                    TBL.X_Skin.Data.Values skindata = UIGlobalFunction.Instance.GetSkinInfoById(tmpID);
                    int heroid = skindata != null? skindata.heroId: 0;
                    mIconLoader.AddLoadSkin(tmpObj.mHeroImg, heroid, tmpID);
                    nameID = skindata != null ? skindata.name : 0;

                    if (mPlayerInfo.IsSkinGet((uint)heroid, (uint)tmpID))
                    {
                        tmpObj.mOwnerOgj.SetActive(true);
                    }
                }
                else if (data.features_type == 18)
                {
                    // features_type 18 uses the hero sprite and the hero's name, and shows the
                    // owned marker for heroes the player already has.
                    tmpObj.mHeroImg.sprite = UIGlobalFunction.Instance.GetHeroNormalSpriteById(tmpID);

                    TBL.X_Hero.Data.Values heroinfo = UIGlobalFunction.Instance.GetHeroConfigurationDataById(tmpID);
                    nameID = heroinfo.hero_name_e;

                    if (mPlayerInfo.IsHeroGet((uint)tmpID))
                    {
                        tmpObj.mOwnerOgj.SetActive(true);
                    }
                }
                else
                {
                    // 显示物品
                    tmpObj.mItemView.SetActive(true);
                    tmpObj.mHeroImg.gameObject.SetActive(false);
                    // Ordinary items show the slot count multiplied by the chosen quantity. For
                    // example, 3 packages of a 20-unit slot show 60.
                    int nowNum = System.Convert.ToInt32(mItemNumText.text);
                    string itemNum = (nowNum * mGiftItemNumList[index]).ToString();
                    tmpObj.mItemNum.SetText(itemNum);
                    tmpObj.mNameBg.SetActive2(false);

                    mIconLoader.AddLoadIcon(tmpObj.mItemImg, data.id);
                    nameID = data.name;

                }
                // An id that is not in the item table leaves the row in its reset state with no
                // name set.
                tmpObj.mItemName.SetTextById(nameID);
            }

        }
        #endregion

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
            
            // The base panel is disposed before the handlers are removed and the widget references
            // are released below.
            base.Dispose();

            // 移除本类中的事件
            //====================右边购买界面UI的响应按钮===========================
            //左边按钮
            UGUIClickHandler.Get(mBtnDelItem).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnAddItem).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnMaxItem).RemoveAllHandler(true);
            //购买物品按钮
            UGUIClickHandler.Get(mBtnBuyItem).RemoveAllHandler(true);
            //背景界面关闭
            UGUIClickHandler.Get(mBitnBackImg).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler(true);

            GiftName = GiftName.TryDispose();
            mPlayerInfo = null;
            mItemInfo = null;
            mGiftInfo = null;
            mGiftMult = mGiftMult.TryDispose();
            // Each TryDispose result is assigned back to its field, so the panel drops its
            // references to the released objects.
            mItemView = mItemView.TryDispose();
            mGiftView = mGiftView.TryDispose();
            mItemNumText = mItemNumText.TryDispose();
            mBtnAddItem = mBtnAddItem.TryDispose();
            mBtnDelItem = mBtnDelItem.TryDispose();
            mItemSumText = mItemSumText.TryDispose();
            mBtnMaxText = mBtnMaxText.TryDispose();
            mBtnMaxItem = mBtnMaxItem.TryDispose();
            mBtnBuyItem = mBtnBuyItem.TryDispose();
            mBitnBackImg = mBitnBackImg.TryDispose();
            mBtnClose = mBtnClose.TryDispose();
            ItemTittle = ItemTittle.TryDispose();
            mItemImg = mItemImg.TryDispose();
            mItemNameText = mItemNameText.TryDispose();

            mPopTittle = mPopTittle.TryDispose();
            mGiftDecText = mGiftDecText.TryDispose();
            mGiftNumText = mGiftNumText.TryDispose();
            mGiftSumText = mGiftSumText.TryDispose();
            mGiftItemDesc = mGiftItemDesc.TryDispose();
            mBtnDelGift = mBtnDelGift.TryDispose();
            mBtnAddGift = mBtnAddGift.TryDispose();
            mBtnBuyGift = mBtnBuyGift.TryDispose();
            mGiftItem = mGiftItem.TryDispose();
            mGiftItemContains = mGiftItemContains.TryDispose();
            mGiftItemPanel = mGiftItemPanel.TryDispose();
            mPayTypeImg = mPayTypeImg.TryDispose();
            mGiftItemIdList = mGiftItemIdList.TryDispose();
            mGiftItemNumList = mGiftItemNumList.TryDispose();
            mGiftImg = mGiftImg.TryDispose();

        }
    }
}
