/*
 * Shows the mystery-mall page of the store. On each show it prices the manual refresh from the
 * refresh-cost table according to the player's refresh count, fills one cell per mall id from
 * player data, and starts a once-per-second countdown to the next refresh. Cells are created once
 * through a MultplyItem and are rewritten in place on later refreshes. Each cell carries its mall
 * id and bought count as object data, which its click handler reads back. Clicking the refresh
 * button sends the refresh request at once when the cost is zero; otherwise it asks for
 * confirmation first and then opens the buy-tips panel. The countdown handler stays registered
 * with the global timer while the page is shown, and is removed on hide or when the count reaches
 * zero.
 */
using System.Collections.Generic;
using dataconfig;
using proto;
using TBL;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using X_Item = TBL.X_Item;
using X_MysteryMall = TBL.X_MysteryMall;
using X_MysteryMallRefresh = TBL.X_MysteryMallRefresh;
using X_Skin = TBL.X_Skin;

namespace DRALEBEX
{
    /// <summary>
    /// 神秘商城
    /// </summary>
    public class PanelStoreMysterMallView : BasePanelSubPageView
    {
        /// <summary>
        /// Parent store view, used here only for its mIconLoader, which loads every item and price
        /// icon on this page.
        /// </summary>
        private PanelStoreView mParent = null;
        /// <summary>
        /// Stays null until the first UpdateMysterMallItems call with a non-null id list. Whether
        /// it is null decides between building the cells and rewriting the existing ones.
        /// </summary>
        private MultplyItem mItemMultply = null;//神秘商城

        /// <summary>
        /// Purchase records from player data, re-read on every UpdateMysterMallItems before any
        /// cell is updated, so GetMysterMallisBeenSell always reads the counts fetched in that
        /// pass.
        /// </summary>
        private List<PbRoleMysteryMallItem> mAlredyList;
        /// <summary>
        /// Mall ids in cell order: entry i supplies the content of cell i.
        /// </summary>
        private List<int> mCurMysterIdList;

        /// <summary>
        /// Cell objects in creation order, appended by InitMysterItem. Index i here must match
        /// index i of mCurMysterIdList.
        /// </summary>
        private List<GameObject> mMysterItemObjList;
        private GameObject mRefreshView;

        private Text mRefreshTimeTips;  //免费刷新倒计时提示
        private Image mRefreshPriceImg;
        private Text mRefreshPrice;

        /// <summary>
        /// Set on the first Dispose so a second call returns before touching the already-released
        /// fields.
        /// </summary>
        private bool mIsdisposed = false;


        /// <summary>
        /// Init runs from the constructor, so the refresh-button click handler is registered once
        /// per instance rather than on each show.
        /// </summary>
        public PanelStoreMysterMallView(GameObject obj, PanelStoreView parentView)
        {
            RootObj = obj;
            mParent = parentView;
            Init();
        }

        public override void Init()
        {
            // Base initialisation runs before the child lookups below; InitEvent is called last,
            // once mRefreshView has been found.
            base.Init();

            mRefreshView = RootObj.FindChildObj("RefreshBg");
            mRefreshTimeTips = RootObj.GetChildUIScript<Text>("TopView/RefreshTimeText");
            mRefreshPriceImg = RootObj.GetChildUIScript<Image>("RefreshBg/Priceimg");
            mRefreshPrice = RootObj.GetChildUIScript<Text>("RefreshBg/Text");

            Text bannerText = RootObj.FindChildObj("Banner/Text").GetComponent<Text>();
            bannerText.SetTextById(9623);

            InitEvent();
        }

        public override void InitEvent()
        {
            base.InitEvent();
            UGUIClickHandler.Get(mRefreshView).onPointerClick += OnRefreshClick;
        }

        public override void OnShow()
        {
            base.OnShow();
            // Order matters. UpdateRfreshTime first writes the HH:mm text, then SetNextUpdateTime
            // starts the countdown, which overwrites the same label with the remaining time on
            // each tick.
            RefreshView();
            UpdateRfreshTime();
            SetNextUpdateTime();
        }
        public override void OnHide()
        {
            base.OnHide();
            //停止免费CD倒计时
            SetUpdate_mUpdateNextFreeTime(false);
        }

        public override void Dispose()
        {
            // Makes Dispose idempotent: the flag is set before any release work, so a call made
            // during disposal also returns early.
            if (mIsdisposed) return;
            mIsdisposed = true;
            base.Dispose();
            // Handlers are detached while mRefreshView still points at the object; the object is
            // released a few lines later.
            UGUIClickHandler.Get(mRefreshView).RemoveAllHandler(true);
            mItemMultply = mItemMultply.TryDispose();
            mMysterItemObjList = mMysterItemObjList.TryDispose();
            mRefreshView = mRefreshView.TryDispose();
            mRefreshTimeTips = mRefreshTimeTips.TryDispose();
            mRefreshPriceImg = mRefreshPriceImg.TryDispose();
            mRefreshPrice = mRefreshPrice.TryDispose();
        }

        //刷新时间
        void UpdateRfreshTime()
        {
            //获取下一次刷新时间，已非0点的方式显示
            uint nextTime = DataManager.Instance.PlayerInfo.GetNextMysterMallRefreshTime();
            // The next-refresh timestamp is converted through TimeUtil.GetUtcDate, and the "HH:mm"
            // format then renders its hour and minute on a 24-hour clock.
            System.DateTime refreshTime = TimeUtil.GetUtcDate(nextTime);

            string timeString = refreshTime.ToString("HH:mm");

            mRefreshTimeTips.SetTextById(9573, timeString);
        }
        void UpdateRefreshView()
        {
            // Uses the same cost-tier lookup as OnClickRefresh and OnRefreshClick, but only for
            // display: the currency icon and the price label.
            int curRefreshCount = DataManager.Instance.PlayerInfo.GetCurMysterMallRefreshCount();
            //根据当前次数确定消耗
            List<X_MysteryMallRefresh.Data.Values> mRefreshList = X_MysteryMallRefresh.Data.list;
            int costCount = 0;
            int costType = 0;
            // Picks the tier whose half-open range [start_count, end_count) holds the current
            // count: with a count of 2, a row 0..3 matches but a row 3..5 does not. If several
            // rows match, the last one wins; if none matches, both cost and currency stay 0.
            for (int i = 0, imax = mRefreshList.Count; i < imax; i++)
            {
                X_MysteryMallRefresh.Data.Values data = mRefreshList[i];
                if (data.end_count > curRefreshCount && data.start_count <= curRefreshCount)
                {
                    costCount = data.consume_item_count;
                    costType = data.consume_item_id;
                }
            }
            mParent.mIconLoader.AddLoadIcon(mRefreshPriceImg, costType);
            // A zero cost shows a text string (id 30342) in place of the number 0.
            string priceStr = (costCount == 0) ? ExtensionMethods.GetStringById(30342) : costCount.ToString();
            mRefreshPrice.SetText(priceStr);
        }

        public void RefreshView()
        {
            // The refresh price is updated before the cells, and both read current player data.
            UpdateRefreshView();
            UpdateMysterMallItems();
        }


        /// <summary>
        /// Button callback of the confirmation panel opened by OnRefreshClick. It recomputes the
        /// tier with the same rule, so the price reflects the refresh count at the moment of
        /// confirmation, and hands the price to the buy-tips panel as a mystery-refresh purchase.
        /// </summary>
        void OnClickRefresh()
        {
            int curRefreshCount = DataManager.Instance.PlayerInfo.GetCurMysterMallRefreshCount();
            //根据当前次数确定消耗
            List<X_MysteryMallRefresh.Data.Values> mRefreshList = X_MysteryMallRefresh.Data.list;
            int costCount = 0;
            int costType = 0;
            for (int i = 0, imax = mRefreshList.Count; i < imax; i++)
            {
                X_MysteryMallRefresh.Data.Values data = mRefreshList[i];
                if (data.end_count > curRefreshCount && data.start_count <= curRefreshCount)
                {
                    costCount = data.consume_item_count;
                    costType = data.consume_item_id;
                }

            }
            BuyItemTipsParm param = BuyItemTipsParm.Get();
            param.BuyType = costType;
            param.Price = costCount;
            param.ItemType = PanelBuyItemTipsView.ItemType.MYSTERYREFRESH;
            UIPanelManager.ShowBuyItemTips(param);
        }

        void SendRefreshMysterMallCmd()
        {
            MysteryMallRefreshReq req = new MysteryMallRefreshReq();
            // The request carries no fields; choosing and charging the tier is not done on this
            // side.
            NetworkManager.Instance.SendCmd(E_NetZoneCmd.MYSTERY_MALL_REFRESH_REQ, req);
        }

        /// <summary>
        /// Refresh-button handler. It looks up the current tier, then either sends the request
        /// directly (free tier) or shows a text confirmation whose button leads on to
        /// OnClickRefresh.
        /// </summary>
        bool OnRefreshClick(GameObject obj, PointerEventData data)
        {
            int curRefreshCount = DataManager.Instance.PlayerInfo.GetCurMysterMallRefreshCount();
            //根据当前次数确定消耗
            List<X_MysteryMallRefresh.Data.Values> mRefreshList = X_MysteryMallRefresh.Data.list;
            int costCount = 0;
            int costType = 0;
            for (int i = 0, imax = mRefreshList.Count; i < imax; i++)
            {
                X_MysteryMallRefresh.Data.Values refreshData = mRefreshList[i];
                if (refreshData.end_count > curRefreshCount && refreshData.start_count <= curRefreshCount)
                {
                    costCount = refreshData.consume_item_count;
                    costType = refreshData.consume_item_id;
                }

            }
            // Only the free tier skips both confirmation steps.
            if (costCount == 0)
            {
                SendRefreshMysterMallCmd();
            }
            else
            {
                PanelTipsWithBtn.TipParams param = new PanelTipsWithBtn.TipParams();
                param.PanelType = PanelTipsWithBtn.TipWithBtnPanelType.TEXT_NOTE_TYPE;
                param.BtnTips = ExtensionMethods.GetStringById(250026);

                // Chooses the text id for the currency name: gold for CostType.GoldType, the wish
                // coin for CostType.CeelType, and diamond for any other currency id, including
                // unknown ones.
                int itemId = (costType == CostType.GoldType) ? (int)ItemTipsFlags.GoldIconIndex :
                     (costType == CostType.CeelType) ? (int)ItemTipsFlags.WishCeeCoin : (int)ItemTipsFlags.DiamondIconIndex;
                string nameStr = ExtensionMethods.GetStringById(itemId);
                string costStr = ExtensionMethods.GetStringById(9574);
                // Text 9574 is formatted with the price as the first argument and the currency
                // name as the second.
                costStr = string.Format(costStr, costCount, nameStr);
                param.NoteContent = costStr;

                PanelTipsWithBtn win = UIPanelManager.ShowTipsWithBtn(param);
                win.BtnCallback = OnClickRefresh;
            }
            // Returns false on both paths.
            return false;
        }

        void UpdateMysterMallItems()
        {
            DataPlayerInfo playerInfo = DataManager.Instance.PlayerInfo;
            // A null list leaves every existing cell as it was, and also leaves mAlredyList
            // unchanged.
            mCurMysterIdList = playerInfo.GetMysterMallList();
            if (mCurMysterIdList == null)
            {
                return;
            }
            mAlredyList = playerInfo.GetSellOutMysterList();

            if (mItemMultply == null)
            {
                if (mMysterItemObjList == null)
                {
                    mMysterItemObjList = new List<GameObject>();
                }
                // Cleared before SetAndExeOnInit because InitMysterItem appends each new cell, and
                // positions must line up with the id list.
                mMysterItemObjList.Clear();
                mItemMultply = RootObj.GetChildUIScript<MultplyItem>("ItemListPanel/ItemContains");//神秘商城
                // The cell count is fixed here by the id list of the first fill. Later refreshes
                // only rewrite these cells and never add new ones.
                mItemMultply.SetAndExeOnInit(mCurMysterIdList.Count, InitMysterItem);
            }
            else
            {
                // Iterates the built cells, bounded by the new id list so a shorter list after a
                // refresh only rewrites the cells it has ids for.
                for (int i = 0, imax = Mathf.Min(mMysterItemObjList.Count, mCurMysterIdList.Count); i < imax; i++)
                {
                    UpdateMysterItem(mMysterItemObjList[i].transform, i);
                }
            }
        }

        /// <summary>
        /// Creation callback from MultplyItem. It records the cell first, so later refreshes can
        /// reach it by index, and then fills it.
        /// </summary>
        void InitMysterItem(Transform trans, int index)
        {
            mMysterItemObjList.Add(trans.gameObject);
            UpdateMysterItem(trans, index);
        }

        /// <summary>
        /// Fills one cell from the mall table entry for mCurMysterIdList[index]: item icon and
        /// name, price (with a discount badge when discounted), sold-out greying, and the click
        /// handler.
        /// </summary>
        void UpdateMysterItem(Transform trans, int index)
        {
            int id = mCurMysterIdList[index];
            // The id is stored on the object so OnMysterBuyItemClick can find its table entry
            // without this index.
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "MysterMallId", id);
            //刷新物品
            X_MysteryMall.Data.Values data;
            // If the id is missing from the table, only the id is updated; the cell keeps its
            // previous visuals and its previous click handler.
            if (X_MysteryMall.Data.map.TryGetValue(id, out data))
            {
                StoreItemDesc desc = trans.GetComponent<StoreItemDesc>();
                int originalPrice = data.consume_item_count;//原价
                int discount = data.consume_item_discount;//折扣价
                int costId = data.consume_item_id;
                int Times = GetMysterMallisBeenSell(id);//已购买次数
                // A snapshot of the bought count taken at fill time. Clicks compare against this
                // stored value, not against live data, until the next refresh.
                UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "BuyTimes", Times);
                // Sold out once the bought count reaches the per-item limit. A buy_times of 0
                // marks the cell sold out even with no purchases.
                bool isSellout = Times >= data.buy_times;

                X_Item.Data.Values itemData;
                if (X_Item.Data.map.TryGetValue(data.item_id, out itemData))
                {//图标和名字
                    mParent.mIconLoader.AddLoadIcon(desc.mItemImg, itemData.id);
                    desc.mItemName.SetTextById(itemData.name);
                }
                //消耗物品
                mParent.mIconLoader.AddLoadIcon(desc.mPriceImg, costId);
                desc.mNormalBg.SetActive2(true);
                desc.mSpecialBg.SetActive2(false);
                desc.mCount.SetText("x " + data.item_count);
                // Discount branch. Example: an original price of 100 and a discount price of 80
                // show 80, keep the original price visible, and badge the cell with 20.
                if (originalPrice != discount)
                {
                    desc.mPriceText.SetText(discount);
                    desc.mInitPriceText.SetText(originalPrice);
                    desc.mInitPriceText.gameObject.SetActive2(true);//原始价格显示
                    RectTransform mPriceTextTrans = desc.mPriceText.transform as RectTransform;
                    Vector2 Pos = mPriceTextTrans.localPosition;
                    // Moves the current price down to y = -12 so it sits clear of the original
                    // price that is shown above it.
                    Pos.y = -12;
                    mPriceTextTrans.localPosition = Pos;
                    float percentf = (float)discount / (float)originalPrice;
                    // The percentage is floored before being subtracted from 100, so the badge
                    // shows the part taken off, not the part paid.
                    int percent = Mathf.FloorToInt(percentf * 100);
                    percent = 100 - percent;
                    string percentStr = string.Format(ExtensionMethods.GetStringById(30326), percent.ToString());
                    desc.mDayText.SetText(percentStr);
                    desc.mDayTips.sprite = UIGlobalFunction.Instance.GetResourceCommonSpriteByName("discount");
                    desc.mDayTips.gameObject.SetActive2(true);
                }
                else
                {//数值与折扣价一样
                    desc.mPriceText.SetText(originalPrice);
                    desc.mInitPriceText.gameObject.SetActive2(false);
                    desc.mDayTips.gameObject.SetActive2(false);
                    desc.mPriceText.gameObject.SetActive2(true);
                    // With no discount shown, the price icon and the text are re-centred as one
                    // group, using the text's rect width as its drawn width.
                    SetPriceViewCenter(desc.mPriceImg, desc.mPriceText, true);
                }
                //置灰
                float alphaValue = isSellout ? 0.3f : 1f;
                desc.mAlphaView.alpha = alphaValue;
                desc.mSellOutView.SetActive2(isSellout);
                desc.mSellOutText.SetTextById(9577);
                desc.mSellOutText.gameObject.SetActive2(isSellout);
                // Greys the new-item tag and its children when the item is sold out, and clears
                // the grey otherwise.
                GrayUtils.SetObjAndChildsGrayForMask(desc.mNewTips.gameObject, isSellout);
                desc.mPriceView.SetActive2(!isSellout);//隐藏底部显示

                // Existing handlers are cleared before adding, so repeated refreshes leave exactly
                // one purchase handler on the cell.
                UGUIClickHandler.Get(trans).RemoveAllHandler(true);
                UGUIClickHandler.Get(trans).onPointerClick += OnMysterBuyItemClick;
            }
        }

        /// <summary>
        /// 设置双组建居中
        /// </summary>
        /// <param name="Icon"></param>
        /// <param name="Text"></param>
        void SetPriceViewCenter(Image Icon, Text Text, bool isInit = false)
        {
            float textLen = Text.preferredWidth;
            float tempTextLen = (isInit) ? Text.rectTransform.rect.width : textLen;

            float iconLen = Icon.rectTransform.rect.width;
            textLen += iconLen;
            float allValue = textLen / 2f;
            float iconValue = iconLen / 2f - allValue;
            float textValue = tempTextLen / 2f - (allValue - iconLen);

            Icon.transform.SetAnchoridPositionX(iconValue);
            Text.transform.SetAnchoridPositionX(textValue);
        }

        /// <summary>
        /// Returns buy_times from the first purchase record whose mall_id matches. It returns 0
        /// when mAlredyList is null, when the id is not in the mall table, or when no record
        /// matches.
        /// </summary>
        int GetMysterMallisBeenSell(int mysterId)
        {
            X_MysteryMall.Data.Values data;
            if (mAlredyList != null && X_MysteryMall.Data.map.TryGetValue(mysterId, out data))
            {
                for (int i = 0, imax = mAlredyList.Count; i < imax; i++)
                {
                    PbRoleMysteryMallItem item = mAlredyList[i];
                    if (item.mall_id == mysterId)
                    {//该商品已购买
                        return item.buy_times;
                    }
                }
            }
            return 0;

        }

        /// <summary>
        /// Purchase click for a cell. It refuses skins and heroes the player already owns, showing
        /// a tip and returning false. Otherwise it opens the buy panel only while the stored bought
        /// count is below the item's limit.
        /// </summary>
        bool OnMysterBuyItemClick(GameObject obj, PointerEventData data)
        {
            UIGlobalFunction uiGb = UIGlobalFunction.Instance;
            int id = uiGb.GetDataByObj(obj, "MysterMallId");
            X_MysteryMall.Data.Values mallData;
            if (X_MysteryMall.Data.map.TryGetValue(id, out mallData))
            {
                int itemId = mallData.item_id;
                x_mall_conf column = UIGlobalFunction.Instance.GetMallInfoByItemId(itemId);
                if (column != null)
                {
                    if (column.itemtype == TDShow.STORE_HERO_NATURAL.STORE_TYPE_SKIN)
                    {//是皮肤
                        // If the skin id is not in the skin table, the ownership check is skipped
                        // and the click falls through to the purchase step.
                        if (X_Skin.Data.map.TryGetValue(itemId, out var skinData))
                        {//判断是否存在该皮肤，不存在配置有问题，进行预防处理
                            int heroId = skinData.heroId;
                            bool isGet = DataManager.Instance.PlayerInfo.IsSkinGet((uint)heroId, (uint)itemId);
                            if (isGet)
                            {
                                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById((int)TipsHeadType.ITEM_HAS_OWNED));
                                return false;
                            }
                        }
                    }
                    else if (column.itemtype == TDShow.STORE_HERO_NATURAL.STORE_TYPE_HERO)
                    {//是英雄
                        bool isGet = DataManager.Instance.PlayerInfo.IsHeroGet((uint)itemId);
                        if (isGet)
                        {
                            UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById((int)TipsHeadType.CONFIG_SHOW_MESSAGE_HERO_GET));
                            return false;
                        }
                    }
                }

                // Reads the count stored by UpdateMysterItem, so a purchase made since the last
                // refresh is not counted here.
                int Times = uiGb.GetDataByObj(obj, "BuyTimes");
                X_MysteryMall.Data.Values data1;
                if (X_MysteryMall.Data.map.TryGetValue(id, out data1))
                {//判断是否已卖完
                    if (data1.buy_times > Times)//未卖完
                        PanelEvents.notifier.DispatchCmd("PANEL_BUY_ITEM_OPEN", id, PanelBuyItemView.UsageCategory.BUY_MYSTERMALL);
                }
            }
            // Returns true whenever no ownership tip was shown, including when the id is unknown
            // or the item is sold out and nothing opened.
            return true;
        }

        /// <summary>
        /// 刷新倒计时
        /// </summary>
        private void SetNextUpdateTime()
        {
            uint timeValue = DataManager.Instance.PlayerInfo.GetNextMysterMallRefreshTime();
            uint curTime = DataManager.Instance.GlobalData.CurServerTime;
            // The comparison keeps the unsigned subtraction from wrapping. Example: next refresh
            // 1000 and server time 940 give a 60-second countdown; a past or equal time hides the
            // label and stops the timer.
            if (timeValue > curTime)
            {
                mCurNextFreeTime = timeValue - curTime;
                mRefreshTimeTips.gameObject.SetActive2(true);
                SetUpdate_mUpdateNextFreeTime(true);
            }
            else
            {
                SetUpdate_mUpdateNextFreeTime(false);
                mRefreshTimeTips.gameObject.SetActive2(false);
            }
        }

        /// <summary>
        /// Created once and reused, so the same delegate instance is passed to both
        /// AddUpdateHandler and RemoveUpdateHandler.
        /// </summary>
        private System.Func<float, bool> mUpdateNextFreeTime;
        /// <summary>
        /// Real-time mark of the last countdown tick. It starts at 0, so the first tick happens on
        /// the first update once at least a second has passed since startup.
        /// </summary>
        private float mCurNextFreeCdTime;
        /// <summary>
        /// Remaining seconds until the next refresh, set by SetNextUpdateTime and reduced by
        /// UpdateNextFreeCd.
        /// </summary>
        private uint mCurNextFreeTime;
        /// <summary>
        /// 不动的时候尽量不要关
        /// </summary>
        /// <param name="add"></param>
        void SetUpdate_mUpdateNextFreeTime(bool add)
        {
            if (add)
            {
                if (mUpdateNextFreeTime == null)
                {
                    mUpdateNextFreeTime = UpdateNextFreeCd;
                }
                GlobalLogic.gTimer.AddUpdateHandler(mUpdateNextFreeTime);
            }
            else
            {
                if (mUpdateNextFreeTime != null)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateNextFreeTime);
                }
            }
        }

        /// <summary>
        /// Timer callback. It acts at most once per real second, measured with
        /// Time.realtimeSinceStartup, so the game time scale does not affect it. Each time it acts,
        /// it lowers the count by exactly one and redraws the label.
        /// </summary>
        private bool UpdateNextFreeCd(float t)
        {
            float dt = Time.realtimeSinceStartup - mCurNextFreeCdTime;//距离上次超过1s
            if (dt >= 1f)
            {
                // One second is taken off per tick however long the gap since the last tick was,
                // so a longer pause between updates is not made up.
                mCurNextFreeTime -= 1u;
                mRefreshTimeTips.SetText(string.Format(ExtensionMethods.GetStringById(9573), TimeUtil.FormatTime(mCurNextFreeTime, TimeUtil.FormatType.S)));
                mCurNextFreeCdTime = Time.realtimeSinceStartup;
                if (mCurNextFreeTime <= 0u)
                {//倒计时结束
                    // At zero the handler is removed first, and SetNextUpdateTime then re-reads
                    // the refresh time from player data and either restarts the countdown or hides
                    // the label.
                    SetUpdate_mUpdateNextFreeTime(false);
                    SetNextUpdateTime();
                }
            }
            // The return value is false on every call.
            return false;
        }
    }
}
