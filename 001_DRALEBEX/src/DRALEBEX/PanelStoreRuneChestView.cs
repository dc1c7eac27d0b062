/*
 * Shows the rune-chest page of the store. Its entries are the mall configs of big type 9, sorted
 * so that entries open on the current weekday come first and the rest follow by their order field.
 * Cells are created once through a MultplyItem and refilled by position on later shows; entries
 * that are inactive or outside their sale window are hidden. Each visible cell gets prices,
 * purchase-limit and refresh state, and a set of values stored on its object that OnItemClick
 * reads back. A click either explains which weekday the item is on sale, offers a paid refresh
 * once the limit is reached, or dispatches the purchase event.
 */
using dataconfig;
using proto;
using System;
using System.Collections.Generic;
using TBL;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using X_Item = TBL.X_Item;
using X_MallQuotaReset = TBL.X_MallQuotaReset;
using X_PeriodMallItem = TBL.X_PeriodMallItem;

namespace DRALEBEX
{
    /// <summary>
	/// 符文宝箱界面
	/// </summary>
    public class PanelStoreRuneChestView : BasePanelSubPageView
    {
        /// <summary>
        /// Cell objects in creation order. Position i is filled from mChestList[i] of the current
        /// sorted list.
        /// </summary>
        List<GameObject> mChestGoList = new List<GameObject>();
        /// <summary>
        /// Re-fetched and re-sorted on every OnShow, so the config behind a given cell can change
        /// between shows.
        /// </summary>
        List<x_mall_conf> mChestList;
        private PanelStoreView mParentView;
        private MultplyItem mChestMult;
        private bool mIsDisposed;

        public PanelStoreRuneChestView(GameObject obj, PanelStoreView parent)
        {
            RootObj = obj;
            mParentView = parent;
            Init();
        }

        public override void Init()
        {
            // The list is fetched before base.Init, so it already exists when base initialisation
            // runs.
            mChestList = MallConfigExt.GetMallConfigListByBigType(9);
            base.Init();
        }
        public override void InitEvent()
        {
            base.InitEvent();
        }
        public override void OnShow()
        {
            base.OnShow();
            // Re-fetched so configs that changed since the last show are picked up before the
            // sort.
            mChestList= MallConfigExt.GetMallConfigListByBigType(9);
            SortChestList();
            UpdateChestView();
        }

        void SortChestList()
        {
            // The comparison runs CalculateWeekDayByTimeStamp for both entries on every
            // comparison, rather than once per entry.
            mChestList.Sort((item1, item2) =>
            {
                UIGlobalFunction UI = UIGlobalFunction.Instance;
                int item1Value = UI.CalculateWeekDayByTimeStamp(item1.open_weekday) ? 1 : 0;
                int item2Value = UI.CalculateWeekDayByTimeStamp(item2.open_weekday) ? 1 : 0;
                if (item1Value != item2Value)
                    return item2Value - item1Value;

                return item1.order - item2.order;
            });
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void Dispose()
        {
            if (mIsDisposed) return;
            mIsDisposed = true;
            // Click handlers are removed from every cell that still exists before the cell list is
            // released.
            for (int i = 0, imax = mChestGoList.Count; i < imax; i++)
            {
                GameObject chestGo = mChestGoList[i];
                if (chestGo != null)
                    UGUIClickHandler.Get(chestGo).RemoveAllHandler(true);
            }

            mChestMult = mChestMult.TryDispose();
            mChestGoList = mChestGoList.TryDispose();
            base.Dispose();
        }

        void UpdateChestView()
        {
            // Cells are built once, sized by the list length at that moment.
            if (null == mChestMult)
            {
                mChestGoList.Clear();
                mChestMult = RootObj.GetChildUIScript<MultplyItem>("RuneChestPanel/RuneChestContains");
                mChestMult.SetAndExeOnInit(mChestList.Count, CreateChestItem);
            }
            else
            {
                // Later shows refill the existing cells by index from the newly sorted list; the
                // cell count is not changed.
                for (int i = 0; i < mChestGoList.Count; i++)
                {
                    CheckChestSellTime(mChestGoList[i].transform, i);
                }
            }
        }

        void CreateChestItem(Transform trans, int index)
        {
            mChestGoList.Add(trans.gameObject);
            CheckChestSellTime(trans, index);
        }

        /// <summary>
        /// A currency id of 0 hides the image. A non-zero id sets the sprite but does not re-show
        /// an image hidden earlier.
        /// </summary>
        void SetWealthSprite(Image img, int type)
        {
            if (type != 0)
            {
                img.sprite = UIGlobalFunction.Instance.GetIconByItemId(type);
            }
            else
            {
                img.gameObject.SetActive(false);
                img.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A cell is shown only if its config exists, has active == 1, and IsMallDataInLimiteTime
        /// returns false. Configs with a time_limit are further limited to their sale window;
        /// anything else is hidden.
        /// </summary>
        void CheckChestSellTime(Transform trans, int index)
        {
            x_mall_conf type = mChestList[index];
            if (type != null && type.active == 1 && !UIGlobalFunction.Instance.IsMallDataInLimiteTime(type))
            {
                int timeLimt = type.time_limit;
                if (timeLimt == 0)
                {
                    //全常驻的展示
                    SetChestItemInfo(trans, type);
                }
                else
                {
                    int time = (int)DataManager.Instance.GlobalData.CurServerTime;
                    int endTime = (int)type.sell_time_dt;
                    // The window runs from sell_time_dt for time_limit days. Example: start
                    // 1,000,000 with a limit of 2 gives an end of 1,172,800. At time 1,100,000,
                    // 72,800 seconds remain, which is 20 whole hours and 0 whole days.
                    int cutTime = endTime + timeLimt * 24 * 60 * 60;
                    if (time <= cutTime && time >= endTime)
                    {
                        //返回剩余天数；

                        StoreGiftItemDesc desc = trans.GetComponent<StoreGiftItemDesc>();
                        int endSellTime = cutTime - time;
                        endSellTime = endSellTime / 3600 / 24;
                        // Whole-day division floors, so the last partial day is reported as 1
                        // rather than 0.
                        endSellTime = endSellTime > 0 ? endSellTime : 1;
                        SetChestItemInfo(trans, type, true, endSellTime);
                    }
                    else
                    {
                        trans.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                trans.gameObject.SetActive2(false);
            }
        }

        /// <summary>
        /// Fills a visible cell and stores on its object the values OnItemClick needs: type,
        /// currency, mall id, limit, bought count, refresh count, item id and whether the entry is
        /// open today.
        /// </summary>
        void SetChestItemInfo(Transform trans, x_mall_conf data, bool isShowTip = false, int endSellTime = 0)
        {
            trans.gameObject.SetActive(true);
            #region ---解析数据---
            // Both arrays are read at indexes 0 and 1, as the gold slot and the diamond slot, so
            // each config needs at least two entries in each.
            int buyType = data.initialbuy_type[0];
            int buyType1 = data.initialbuy_type[1];
            int discountGold = data.discountbuy_cnt[0];
            int discountDiaMend = data.discountbuy_cnt[1];
            int initGold = data.initialbuy_cnt[0];
            int initDiaMend = data.initialbuy_cnt[1];
            bool isShowTips = isShowTip;
            bool isLimtTime = false;
            string limtTimeStr = string.Empty;
            int itemId = 0;
            UIGlobalFunction UI = UIGlobalFunction.Instance;
            DataPlayerInfo info = DataManager.Instance.PlayerInfo;
            bool isOnday = UI.CalculateWeekDayByTimeStamp(data.open_weekday);
            bool isCanRefresh = info.isMallItemCanRefresh(data.id);
            UI.AddObj2IdData(trans.gameObject, "Type", data.storebigtype);
            UI.AddObj2IdData(trans.gameObject, "BuyType", buyType);
            UI.AddObj2IdData(trans.gameObject, "Id", data.id);
            //-- 限购数量、已购数量、刷新次数、是否当天、是否外显道具
            UI.AddObj2IdData(trans.gameObject, "LimitNum", 0);
            UI.AddObj2IdData(trans.gameObject, "BuyNum", 0);
            int isOnDayInt = isOnday ? 1 : 0;
            UI.AddObj2IdData(trans.gameObject, "IsOnDay", isOnDayInt);

            if (data.special_type == 1)
            {//1时间抽奖，2次数抽奖
             //特殊组的 物品id 需要根据时间刷新
                int index = GetItemIndexByTimteStamp(data.itemid);
                X_PeriodMallItem.Data.Values itemData = X_PeriodMallItemConfig.GetMallItmeById(data.itemid, index + 1);
                itemId = itemData.item_id;
            }
            // An item id of 0, whether left unset or returned by the period table, falls back to
            // the config's own itemid.
            itemId = itemId == 0 ? data.itemid : itemId;
            UI.AddObj2IdData(trans.gameObject, "ItemId", itemId);
            #endregion

            StoreGiftItemDesc desc = trans.GetComponent<StoreGiftItemDesc>();

            string ItemName = string.Empty;
            //设置货币icon
            SetWealthSprite(desc.mGoldImage, buyType);
            SetWealthSprite(desc.mDiamendImage, buyType1);

            desc.mInitGoldText.gameObject.SetActive(false);
            // The discount is used only when it is positive and below the initial price. Example:
            // initial 100 and discount 80 show 80 with 100 beside it; a discount of 0 or 120 shows
            // 100 and hides the initial price.
            bool state = discountGold > 0 && discountGold < initGold;
            int CurGoldValue = state ? discountGold : initGold;
            desc.mGoldText.SetText(CurGoldValue);
            desc.mInitGoldText.SetText(initGold);
            desc.mInitGoldText.gameObject.SetActive(state);
            //获取折扣
            int percentValue = 100 - Mathf.FloorToInt(((float)discountGold / (float)initGold) * 100f);



            // The diamond price uses the same rule, but no initial diamond price is shown.
            state = discountDiaMend > 0 && discountDiaMend < initDiaMend;
            CurGoldValue = state ? discountDiaMend : initDiaMend;
            desc.mDiamendText.SetText(CurGoldValue);

            // Cleared here and re-added at the end, so each refill leaves exactly one click
            // handler on the cell.
            UGUIClickHandler.Get(trans.gameObject).RemoveAllHandler(true);
            //检查右上角限时次数说明
            bool isReachLimitValue = false;
            // Limited configs show "bought/max" through the parent's format for their refresh
            // period. Once the limit is reached and a refresh is allowed, the label switches to
            // "refreshes/max refreshes" and the refresh icon replaces the buy icon.
            if (data.buy_limit_type != 0)
            {//0表示永久次数
                string timeStr = mParentView.GetLimitTimeTextByType(data.refresh_time_type);
                int LimitNum = info.GetLimitGoodsNum(data.id);
                int reFreshCount = info.GetMallItemRefreshTimes(data.id);
                int maxBuyTime = data.buy_limit_num;
                int maxReFreshCount = X_PeriodMallItemConfig.GetRefreshTimesByID(data.id);
                string limitValue = string.Format(timeStr, LimitNum + "/" + maxBuyTime);
                string reFresh = string.Format(ExtensionMethods.GetStringById(30391), reFreshCount + "/" + maxReFreshCount);

                desc.mTimeLimitText.SetText(limitValue);
                UI.AddObj2IdData(trans.gameObject, "LimitNum", maxBuyTime);
                UI.AddObj2IdData(trans.gameObject, "BuyNum", LimitNum);
                UI.AddObj2IdData(trans.gameObject, "ReFreshTimes", reFreshCount);

                // An exact match counts as reaching the limit; a bought count above the limit does
                // not set this flag.
                isReachLimitValue = maxBuyTime == LimitNum;//是否达到最大限制
                bool isReFresh = isCanRefresh && isReachLimitValue;//是否已经购买
                limitValue = (isReFresh) ? reFresh : limitValue;
                desc.mRefreshImg.SetActive2(isReFresh);
                desc.mBuyImg.SetActive2(!isReFresh);
                desc.mRefreshObj.SetActive2(isReFresh);
                desc.mTimeLimitText.SetText(limitValue);
                //置灰按钮
                isReachLimitValue = !isCanRefresh && isReachLimitValue;
            }
            desc.mGiftDesc.SetText(UI.GetWeekString(data.open_weekday));
            // The new tag is shown for any config that has an open weekday set (greater than 0).
            desc.mNewTips.gameObject.SetActive2(data.open_weekday > 0);

            string titletips = string.Empty;
            X_Item.Data.Values itemData1;
            if (X_Item.Data.map.TryGetValue(itemId, out itemData1))
            {//取道具名称、道具图片
                // Icon loading is skipped when the parent or its loader is missing, while the name
                // is still set.
                if (mParentView != null && mParentView.mIconLoader != null)
                {
                    mParentView.mIconLoader.AddLoadIcon(desc.mGiftImage, itemId);
                }
                titletips = ExtensionMethods.GetStringById(itemData1.name);
            }
            desc.mGiftName.SetText(titletips);
            // Entries not open today always get text 79 and a greyed limit label, replacing
            // whatever the limit block wrote.
            if (isOnday)
            {//当天或者有开启时间,超时的判断在开头

                GrayUtils.SetObjAndChildsGray(desc.mTimeLimitText.transform.parent.gameObject, isReachLimitValue);
            }
            else
            {
                desc.mTimeLimitText.SetTextById(79);//暂无次数
                GrayUtils.SetObjAndChildsGray(desc.mTimeLimitText.transform.parent.gameObject, true);
            }

            UGUIClickHandler.Get(trans.gameObject).onPointerClick += OnItemClick;
        }


        /// <summary>
        /// 根据当前时间戳取得颗粒度scope为0的道具
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        int GetItemIndexByTimteStamp(int groupId)
        {
            uint time = DataManager.Instance.GlobalData.CurServerTime;
            time += 86400u * 3u; //周一到周五的从周一开始循环
            uint weekDay = 604800u;//星期从周一到周日为7天
            uint weekIndex = time / weekDay;
            int groupNum = X_PeriodMallItemConfig.GetGroupNum(groupId);
            int itemIndex = (int)weekIndex % groupNum;
            return itemIndex;
        }

        void SetTipsViewByType(int type, StoreGiftItemDesc desc, int endSellTime = 0, int DisPercent = 0)
        {
            string tipstr = string.Empty;
            string Path = string.Empty;
            // Case 5 hides both badge parts and returns before the shared text and sprite are set
            // below.
            switch (type)
            {//1倒计时，2新品，3折扣，4热销，5隐藏
                case 1:
                    tipstr = string.Format(ExtensionMethods.GetStringById(30325), endSellTime);
                    Path = "day";
                    break;
                case 2:
                    tipstr = ExtensionMethods.GetStringById(30324);
                    Path = "new";
                    break;
                case 3:
                    tipstr = string.Format(ExtensionMethods.GetStringById(30326), DisPercent.ToString());
                    Path = "discount";
                    break;
                case 4:
                    tipstr = ExtensionMethods.GetStringById(30307);
                    Path = "hot";
                    break;
                case 5:
                    desc.mDaytips.gameObject.SetActive(false);
                    desc.mDatText.gameObject.SetActive(false);
                    return;
                // Unknown codes fall through with an empty text and an empty sprite name.
                default:
                    break;
            }
            desc.mDatText.SetText(tipstr);
            desc.mDaytips.sprite = UIGlobalFunction.Instance.GetResourceCommonSpriteByName(Path);
        }

        /// <summary>
        /// Reads back the values SetChestItemInfo stored on the cell. Entries not open today show
        /// their sale weekday and return false. Entries at their limit open the refresh dialog, or
        /// show a tip when no refresh is configured, and return false. Otherwise the purchase event
        /// is dispatched and true is returned.
        /// </summary>
        bool OnItemClick(GameObject obj, PointerEventData data)
        {//是否售完过滤
            UIGlobalFunction uiGb = UIGlobalFunction.Instance;
            int type = uiGb.GetDataByObj(obj, "Type");
            int mallId = uiGb.GetDataByObj(obj, "Id");
            int buyType = uiGb.GetDataByObj(obj, "BuyType");
            int refreshTimes = uiGb.GetDataByObj(obj, "ReFreshTimes");
            int limitNum = uiGb.GetDataByObj(obj, "LimitNum");
            int buyNum = uiGb.GetDataByObj(obj, "BuyNum");
            int itemId = uiGb.GetDataByObj(obj, "ItemId");
            bool isToday = uiGb.GetDataByObj(obj, "IsOnDay") == 1;
            if (!isToday)
            {//不是今天的物品提示弹出
                x_mall_conf column = uiGb.GetMallItemById(mallId);
                string weekStr = uiGb.GetWeekString(column.open_weekday);
                X_Item.Data.Values itemColumn;
                if (X_Item.Data.map.TryGetValue(itemId, out itemColumn))
                {
                    string itemName = ExtensionMethods.GetStringById(itemColumn.name);
                    // The tip needs the item in the item table. Without it nothing is shown, but
                    // the method still returns false.
                    UIPanelManager.ShowTipsWithText(string.Format(ExtensionMethods.GetStringById(30394), itemName, weekStr));
                }
                return false;
            }
            // Both stored values must be non-zero, so configs without a purchase limit always go
            // straight to the purchase.
            if (limitNum != 0 && buyNum != 0 && buyNum >= limitNum)
            {
                //刷新奖池
                X_MallQuotaReset.Data.Values mConsumeData = X_PeriodMallItemConfig.GetRefreshItmeById(mallId, refreshTimes + 1);
                if (mConsumeData != null)
                {
                    int maxTimes = X_PeriodMallItemConfig.GetRefreshTimesByID(mallId);
                    RefreshChestParam param = RefreshChestParam.Get();
                    param.MallId = mallId;
                    param.ItemId = itemId;
                    param.ReFreshTimes = refreshTimes;
                    param.TotalTimes = maxTimes;
                    param.CostCount = mConsumeData.consume_item_count;
                    param.CostType = mConsumeData.consume_item_id;
                    UIPanelManager.ShowRefreshChestView(param);
                }
                else
                {
                    UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(30322));
                }
                return false;
            }
            // Mall id only, without the usage category that the mystery mall passes.
            PanelEvents.notifier.DispatchCmd("PANEL_BUY_ITEM_OPEN", mallId);//发送购买事件
            return true;
        }

        /// <summary>
        /// Refills every existing cell by position from the current mChestList, without re-fetching
        /// or re-sorting it.
        /// </summary>
        public void OnResetSuccess()
        {
            UpdateChestView();
        }
    }
}
