/*
 * Builds and maintains the scrolling hero and skin list of a store tab. The constructor loads the
 * tab's mall entries through Init; UpdateHeroList then filters them into mHeroIdList and has the
 * UIMultiScroller call CreateHeroItem for each slot, which binds one entry to a row through
 * SetHeroView and SetItemInfo (price, discount, ownership, time-limit tags and click handlers).
 * CanShow is the shared filter, driven by the view's current page state and hide-owned flag, and
 * it is applied both when the list is built and when each row is bound. Row clicks open hero
 * details and buy-button clicks open purchase panels; OnDestory and Dispose strip every handler
 * attached to the rows this class has collected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using TDShow;
using TBL;
using dataconfig;
using X_Hero = TBL.X_Hero;
using X_Skin = TBL.X_Skin;

// 商店之英雄显示
namespace DRALEBEX
{
    public class PanelStoreHeroShower : IDisposable
    {
        /// <summary>
        /// Root object of the list; its parent carries the UIMultiScroller, and it holds the hidden
        /// "HeroItem" template.
        /// </summary>
        private GameObject obj;
        private UIMultiScroller mMultplyItem;
        /// <summary>
        /// Every row object the scroller handed to CreateHeroItem since the last rebuild, kept so
        /// that RemoveEvents and OnDestory can remove their click handlers.
        /// </summary>
        private List<GameObject> mHeroList;
        /// <summary>
        /// Filtered entries actually shown; scroller indices map directly into this list.
        /// </summary>
        private List<x_mall_conf> mHeroIdList;
        /// <summary>
        /// Unfiltered mall entries for the current buy type, as returned by GetItemListByType.
        /// </summary>
        private List<x_mall_conf> mInitHeroList;
        /// <summary>
        /// Buy type this tab was created for; OnItemClick uses it to decide whether a row is
        /// treated as a hero or a skin.
        /// </summary>
        private int Type;
        private bool isAlredyUpdate = false;
        private StoreLogic mlogic;
        private PanelStoreHeroView mStoreHeroView;

        /// <summary>
        /// The list of entries for BtnType is loaded immediately, but no rows are built until
        /// UpdateHeroList is called.
        /// </summary>
        public PanelStoreHeroShower(GameObject rootobj, PanelStoreHeroView view, int BtnType)
        {
            obj = rootobj;
            mStoreHeroView = view;
            Type = BtnType;
            mHeroList = new List<GameObject>();
            mHeroIdList = new List<x_mall_conf>();
            mInitHeroList = new List<x_mall_conf>();           
            Init();
        }

        void Init()
        {
            mHeroIdList.Clear();
            mInitHeroList.Clear();

            mlogic = GameLogic.Instance.mUILogic.mStore;
            // Replaces the list allocated in the constructor with the one returned for this tab's
            // type.
            mInitHeroList = UIGlobalFunction.Instance.GetItemListByType(Type);
            // The scroller is looked up on the parent of the root, not on the root itself; if it
            // is missing, UpdateHeroList does nothing.
            mMultplyItem = obj.transform.parent.GetComponent<UIMultiScroller>();

            GameObject heroItem = obj.FindChildObj("HeroItem");
            // The template row is hidden so that only rows created by the scroller are visible.
            heroItem.SetActive2(false);
        }

        /// <summary>
        /// Reloads by the type that was bought rather than by the field Type, then rebuilds the
        /// rows straight away; any other type is ignored.
        /// </summary>
        public void UpdateListOnBuySuccess(int type)
        {
            // 紀錄購買的商品類型, 如果指定類型正確就更新當前清冊
            if (type == STORE_HERO_NATURAL.BUY_TYPE_SKIN || type == STORE_HERO_NATURAL.BUY_TYPE_HERO)
            {
                mInitHeroList = UIGlobalFunction.Instance.GetItemListByType(type);
                UpdateHeroList();
            }
        }

        /// <summary>
        /// Only swaps the source list; rows are not rebuilt until UpdateHeroList is called.
        /// </summary>
        public void UpdataListOnShow(int type)
        {
            mInitHeroList = UIGlobalFunction.Instance.GetItemListByType(type);
        }

        /// <summary>
        /// Clears the tracked rows, refilters the entries and asks the scroller for one slot per
        /// filtered entry, with CreateHeroItem as the per-slot callback.
        /// </summary>
        public void UpdateHeroList(bool IsChangePage = false)
        {
            if (null != mMultplyItem)
            {
                mHeroList.Clear();
                SetHeroListById();
                mMultplyItem.CreateScroll(mHeroIdList.Count, 3, CreateHeroItem);
            }
        }

        /// <summary>
        /// Decides ownership per entry and keeps only those CanShow accepts, preserving the source
        /// order.
        /// </summary>
        void SetHeroListById()
        {
            DataPlayerInfo data = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            UIGlobalFunction func = UIGlobalFunction.Instance;
            mHeroIdList.Clear();

            for (int i = 0; i < mInitHeroList.Count; ++i)
            {
                x_mall_conf cur = mInitHeroList[i];
                bool IsGet = false;

                // Ownership is checked by storebigtype: heroes by hero id, skins by the pair of
                // the skin's hero id and the skin id.
                if (cur.storebigtype == STORE_HERO_NATURAL.BUY_TYPE_HERO)
                {
                    IsGet = data.IsHeroGet((uint)cur.itemid);
                }
                else if (cur.storebigtype == STORE_HERO_NATURAL.BUY_TYPE_SKIN)
                {
                    X_Skin.Data.Values xHeroSkinCfg = func.GetSkinInfoById(cur.itemid);
                    // A skin without a config entry falls back to hero id 0, and the same fallback
                    // is used everywhere else in this class.
                    int HeroId = xHeroSkinCfg != null ? xHeroSkinCfg.heroId : 0;
                    IsGet = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsSkinGet((uint)HeroId, (uint)cur.itemid) == true;
                }

                if (CanShow(cur.storesmalltype, IsGet))
                {
                    mHeroIdList.Add(cur);
                }
            }
        }

        /// <summary>
        /// Scroller callback: records the row for later handler cleanup, then fills it from
        /// mHeroIdList[index].
        /// </summary>
        void CreateHeroItem(UIMultiScrollIndex trans, int index)
        {
            mHeroList.Add(trans.gameObject);
            SetHeroView(trans.transform, index);
        }

        void SetHeroView(Transform trans, int index)
        {
            // An index beyond the filtered list leaves the row untouched rather than throwing.
            if (null == mHeroIdList || mHeroIdList.Count <= index)
            {
                return;
            }

            x_mall_conf info = mHeroIdList[index];

            if (null != info)
            {
                // Existing handlers are removed before SetItemInfo adds OnItemClick again, so
                // binding the same object twice does not stack handlers.
                UGUIClickHandler.Get(trans.gameObject).RemoveAllHandler(true);
                StoreHeroItemDec item = trans.GetComponent<StoreHeroItemDec>();
                int day = info.time_limit;

                // The mall id and item id are stored on the row object; the click handlers read
                // them back from the row or from the buy button's parent.
                UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "ID", info.id);
                UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "ItemID", info.itemid);

                item.mSpecialPanel.SetActive2(false);
                item.mNormalPanel.SetActive2(true);

                // A time_limit of 0 means the entry has no selling window and is always bound
                // normally.
                if (0 == day)
                {
                    SetItemInfo(info, trans);
                }
                else
                {
                    int curTime = (int)SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
                    int shopTime = (int)info.sell_time_dt;
                    // The window runs from sell_time_dt for time_limit days. Example: a start of
                    // 1000 and a limit of 3 give 1000 + 3 × 86400 = 260200.
                    int endTime = shopTime + info.time_limit * 24 * 60 * 60;

                    // Inside the window, the remaining days are shown. With the end at 260200 and
                    // the current time at 100000, 160200 seconds remain; 160200 / 3600 = 44 and 44
                    // / 24 = 1 day. Any remainder under a day rounds down to 0 and is raised to 1.
                    if (curTime <= endTime && curTime >= shopTime)
                    {
                        item.mHeroTips.sprite = UIGlobalFunction.Instance.GetItemSpriteByIconName("shop_yeqian_day");
                        int time = endTime - curTime;
                        time = time / 3600 / 24;
                        time = time > 0 ? time : 1;
                        SetItemInfo(info, trans, true, time);             
                    }
                    else if (curTime > endTime && info.displaytype == 0)
                    {
                        SetItemInfo(info, trans, false, -1, true);
                    }
                    else
                    {
                        trans.gameObject.SetActive2(false);
                    }
                }

            }
            else
            {
                trans.gameObject.SetActive2(false);
            }
        }

        /// <summary>
        /// Fills one row. Slot 0 of the price arrays is the primary currency (x) and slot 1 the
        /// secondary one (y). isAlwaysShow swaps the buy button for the limit button, and ownership
        /// forces it back off.
        /// </summary>
        void SetItemInfo(x_mall_conf data, Transform trans, bool isShowTips = false, int sellTime = 0, bool isAlwaysShow = false)
        {
            int xMoneyType = data.initialbuy_type[0];
            int yMoneyType = data.initialbuy_type[1];
            int xDiscountPrice = data.discountbuy_cnt[0];
            int yDiscountPrice = data.discountbuy_cnt[1];
            int xPrice = data.initialbuy_cnt[0];
            int yPrice = data.initialbuy_cnt[1];      
            bool hasDiscount = false;
            var isShow = isShowTips;
            bool showUnLimiteText = true;
            bool isGet = false;
            string DiscountStr = string.Empty;

            // Row click opens details; the buy button gets a separate handler that depends on
            // whether the entry is a hero or a skin.
            UGUIClickHandler.Get(trans.gameObject).onPointerClick += OnItemClick;
            StoreHeroItemDec item = trans.GetComponent<StoreHeroItemDec>();

            if (data.storebigtype == STORE_HERO_NATURAL.BUY_TYPE_HERO)
            {
                UGUIClickHandler.Get(item.mBuyBtn).RemoveAllHandler(true);

                // The whole row is grayed when IsUnBlocked fails for the hero id, or for the
                // skin's hero id on skins; it stays clickable, and the click handlers show a tip
                // instead.
                if (!SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(7, data.itemid))
                {
                    GrayUtils.SetObjAndChildsGrayForMask(trans.gameObject, true);
                }
                else
                {
                    GrayUtils.SetObjAndChildsGrayForMask(trans.gameObject, false);
                }
                UGUIClickHandler.Get(item.mBuyBtn).onPointerClick += OnBuyItemClick;
            }
            else if (data.storebigtype == STORE_HERO_NATURAL.BUY_TYPE_SKIN)
            {
                UGUIClickHandler.Get(item.mBuyBtn).RemoveAllHandler(true);
                X_Skin.Data.Values xHeroSkinCfg = UIGlobalFunction.Instance.GetSkinInfoById(data.itemid);
                int HeroId = xHeroSkinCfg != null ? xHeroSkinCfg.heroId : 0;

                if (!SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(7, HeroId))
                {
                    GrayUtils.SetObjAndChildsGrayForMask(trans.gameObject, true);
                }
                else
                {
                    GrayUtils.SetObjAndChildsGrayForMask(trans.gameObject, false);
                }

                UGUIClickHandler.Get(item.mBuyBtn).onPointerClick += OnBuySkinClick;
            }

            item.mBuyBtnText.SetTextByUpperChar(79, false);
            // Free and paid gold keep the default currency icons; any other primary currency swaps
            // in the icon of that item id.
            if (xMoneyType != SalePayType.FreeGold && xMoneyType != SalePayType.Gold)
            {
                item.mGoldimg.sprite = UIGlobalFunction.Instance.GetIconByItemId(xMoneyType);
                item.mOnePricePanel.GetChildUIScript<Image>("DiamendImg").sprite = UIGlobalFunction.Instance.GetIconByItemId(xMoneyType);
            }
            string herotext = string.Empty;
            // These resets restore the default name position, normal name background and ungrayed
            // button before the ownership checks, which may change them again.
            item.mHeroNameView.transform.SetAnchoridPositionY(21f);

            item.mHeroNameNormalBg.SetActive(true);
            item.mHeroNameOwnerBg.SetActive(false);
            GrayUtils.SetObjGray(item.mBuyBtn.GetComponent<Image>(), false);

            // Ownership here is decided by itemtype, while the buy handler choice above uses
            // storebigtype.
            if (data.itemtype == STORE_HERO_NATURAL.STORE_TYPE_HERO)
            {
                // An owned hero shows the label with id 30312, hides both price panels, removes
                // the buy handlers, grays the button and skips the price block via
                // showUnLimiteText.
                if (SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroGet((uint)data.itemid))
                {
                    item.mBuyBtnText.SetTextByUpperChar(30312, false);
                    item.mNormalPanel.FindChildObj("PricePanel").SetActive2(false);
                    item.mNormalPanel.FindChildObj("OnePricePanel").SetActive2(false);
                    UGUIClickHandler.Get(item.mBuyBtn).RemoveAllHandler(true);
                    showUnLimiteText = false;
                    isGet = true;
                    isAlwaysShow = false;
                    item.mHeroNameOwnerBg.SetActive(true);
                    item.mHeroNameNormalBg.SetActive(false);
                    GrayUtils.SetObjAndChildsGrayForMask(item.mBuyBtn, true);
                }

                item.mHeroImage.sprite = UIGlobalFunction.Instance.GetHeroNormalSpriteById(data.itemid, 0);

                X_Hero.Data.Values xHeroInfo = UIGlobalFunction.Instance.GetHeroConfigurationDataById(data.itemid);
                // Assumes a hero config exists for every hero entry; only the skin branch guards
                // against a missing config.
                herotext = xHeroInfo.hero_name_e.GetStringById();
            }
            // 如果是皮膚
            else if (data.itemtype == STORE_HERO_NATURAL.STORE_TYPE_SKIN)
            {
                X_Skin.Data.Values xHeroSkinCfg = UIGlobalFunction.Instance.GetSkinInfoById(data.itemid);
                int HeroId = xHeroSkinCfg != null ? xHeroSkinCfg.heroId : 0;
                herotext = xHeroSkinCfg != null ? xHeroSkinCfg.name.GetStringById() : string.Empty;


                // An owned skin is handled the same way as an owned hero.
                if (SimpleSingleton<DataManager>.Instance.PlayerInfo.IsSkinGet((uint)HeroId, (uint)data.itemid))
                {
                    UGUIClickHandler.Get(item.mBuyBtn).RemoveAllHandler(true);
                    item.mBuyBtnText.SetTextByUpperChar(30312, false);
                    item.mNormalPanel.FindChildObj("PricePanel").SetActive2(false);
                    item.mNormalPanel.FindChildObj("OnePricePanel").SetActive2(false);
                    showUnLimiteText = false;
                    isAlwaysShow = false;
                    isGet = true;
                    item.mHeroNameNormalBg.SetActive(false);
                    item.mHeroNameOwnerBg.SetActive(true);
                    GrayUtils.SetObjAndChildsGrayForMask(item.mBuyBtn, true);
                }
                else
                {
                    item.mBuyBtnText.SetTextByUpperChar(79, false);
                    // When the player lacks the skin's hero, the buy handlers are removed and the
                    // label changes to id 30311, so the skin cannot be bought from this row.
                    if (!SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroGet((uint)HeroId))
                    {
                        UGUIClickHandler.Get(item.mBuyBtn).RemoveAllHandler(true);
                        item.mBuyBtnText.SetTextByUpperChar(30311, false);
                    }

                }
                // The skin image is loaded through the parent view's icon loader instead of being
                // assigned directly like the hero sprite.
                mStoreHeroView.mParentView.mIconLoader.AddLoadSkin(item.mHeroImage, HeroId, data.itemid, 0);
            }
            // Visibility is re-checked here with ownership from itemtype, so a row bound before a
            // hide-owned change is corrected on the next bind.
            trans.gameObject.SetActive2(CanShow(data.storesmalltype, isGet));
            int xDisPrice = 0;
            if (showUnLimiteText)
            {
                // A discount only counts when it is positive and below the base price. Example: 75
                // against 100 gives 0.75, floored to 75, so the tag shows 100 − 75 = 25 off.
                if (xDiscountPrice != 0 && xDiscountPrice > 0 && xDiscountPrice < xPrice)
                {
                    item.mGoldPrice.SetText(xDiscountPrice.ToString());
                    item.mOnePricePanel.GetChildUIScript<Text>("DiamendText").SetText(xDiscountPrice.ToString());

                    float xdis = (float)xDiscountPrice / (float)xPrice;
                    xDisPrice = Mathf.FloorToInt(xdis * 100);
                    xDisPrice = 100 - xDisPrice;

                    DiscountStr = string.Format(30326.GetStringById(), xDisPrice.ToString());
                    hasDiscount = true;
                }
                else
                {
                    item.mGoldPrice.SetText(xPrice.ToString());
                    item.mOnePricePanel.GetChildUIScript<Text>("DiamendText").SetText(xPrice.ToString());
                }

                // A nonzero secondary price shows the two-currency panel; otherwise only the
                // single-price panel is shown.
                if (yPrice != 0)
                {
                    item.mNormalPanel.FindChildObj("PricePanel").SetActive2(true);
                    item.mOnePricePanel.SetActive2(false);
                    item.mDiamendImg.sprite = UIGlobalFunction.Instance.GetIconByItemId(yMoneyType);
                    if (yDiscountPrice != 0 && yDiscountPrice > 0 && yDiscountPrice < yPrice)
                    {
                        item.mDiamendPrice.SetText(yDiscountPrice.ToString());
                        float ydis = (float)yDiscountPrice / (float)yPrice;
                        int yDisPrice = Mathf.FloorToInt(ydis * 100);
                        yDisPrice = 100 - yDisPrice;

                        // The secondary discount replaces the label only when it is larger. With x
                        // at 25 off and y at 30 off, 30 is shown; if x had no discount, xDisPrice
                        // stays 0 and any y discount wins.
                        if (yDisPrice > xDisPrice)
                        {
                            DiscountStr = string.Format(30326.GetStringById(), yDisPrice.ToString());
                            hasDiscount = true;
                        }
                    }
                    else
                    {
                        item.mDiamendPrice.SetText(yPrice.ToString());
                    }

                }
                else
                {
                    item.mNormalPanel.FindChildObj("PricePanel").SetActive2(false);
                    item.mOnePricePanel.SetActive2(true);
                }

                // A free-gold primary currency hides all prices, uses initialbuy_desc[0] as the
                // button label and removes the buy handlers, so the row cannot start a purchase.
                if (xMoneyType == SalePayType.FreeGold)
                {
                    item.mOnePricePanel.SetActive2(false);
                    item.mHeroNameOwnerBg.SetActive(true);
                    item.mHeroNameNormalBg.SetActive(false);
                    item.mNormalPanel.FindChildObj("PricePanel").SetActive2(false);
                    item.mBuyBtnText.SetTextByUpperChar(data.initialbuy_desc[0], false);
                    UGUIClickHandler.Get(item.mBuyBtn).RemoveAllHandler(true);
                }
            }

            item.mHeroTips.gameObject.SetActive2(true);
            item.mDayText.gameObject.SetActive2(true);

            // Only one tag is shown, in this priority: tagging 1, then the remaining-days tip,
            // then the discount, then tagging 2; if none applies, both tag objects are hidden.
            if (data.tagging == 1)
            {
                item.mDayText.SetTextById(30324);
                item.mHeroTips.sprite = UIGlobalFunction.Instance.GetResourceCommonSpriteByName("new");
            }
            else if (isShowTips)
            {
                // sellTime is the day count computed in SetHeroView; the default 0 is never shown
                // because isShowTips is false in that case.
                item.mDayText.SetText(string.Format(30325.GetStringById(), sellTime));
                item.mHeroTips.sprite = UIGlobalFunction.Instance.GetResourceCommonSpriteByName("day");
            }
            else if (hasDiscount)
            {
                item.mDayText.SetText(DiscountStr);
                item.mHeroTips.sprite = UIGlobalFunction.Instance.GetResourceCommonSpriteByName("discount");
            }
            else if (data.tagging == 2)
            {
                item.mDayText.SetTextById(30307);
                item.mHeroTips.sprite = UIGlobalFunction.Instance.GetResourceCommonSpriteByName("hot");
            }
            else
            {
                item.mHeroTips.gameObject.SetActive2(false);
                item.mDayText.gameObject.SetActive2(false);
            }

           // For the language code "DE" the name is set unchanged; for every other language it
           // goes through the upper-char setter.
           if (MultiLansMgr.Ins.Language != "DE")
            {
                item.mHeroNormalName.SetTextByUpperChar(herotext);
            }
            else
            {
                item.mHeroNormalName.SetText(herotext);
            }
            


            item.mLimiteBtn.SetActive(isAlwaysShow);
            item.mBuyBtn.SetActive(!isAlwaysShow);

            // The always-show state also hides any tag chosen above.
            if (isAlwaysShow)
            {
                item.mLimiteText.SetTextById(30331);
                item.mHeroTips.gameObject.SetActive2(false);
                item.mDayText.gameObject.SetActive2(false);
            }
        }

        /// <summary>
        /// Reads the ids from the button's parent, so the buy button must be a direct child of the
        /// row that carries the stored ids.
        /// </summary>
        bool OnBuyItemClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            int itemId = UIGlobalFunction.Instance.GetDataByObj(obj.transform.parent.gameObject, "ItemID");
            int id = UIGlobalFunction.Instance.GetDataByObj(obj.transform.parent.gameObject, "ID");

            if (!SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(7, itemId))
            {
                string text = 100001.GetStringById();
                UIPanelManager.ShowTipsWithText(text);
                return false;
            }
            else
            {
                // The selected hero is stored globally before the purchase panel opens, and its id
                // is also passed in the command arguments.
                SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID = itemId;
                PanelEvents.notifier.DispatchCmd("PANEL_BUY_HERO_OPEN", new int[] { 1, itemId });
                return true;
            }
        }

        /// <summary>
        /// Same as the hero buy handler, except the unlock check uses the skin's hero id and the
        /// skin id is stored as the current skin.
        /// </summary>
        bool OnBuySkinClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            int itemId = UIGlobalFunction.Instance.GetDataByObj(obj.transform.parent.gameObject, "ItemID");
            int id = UIGlobalFunction.Instance.GetDataByObj(obj.transform.parent.gameObject, "ID");
            X_Skin.Data.Values xHeroSkinCfg = UIGlobalFunction.Instance.GetSkinInfoById(itemId);
            int HeroId = xHeroSkinCfg != null ? xHeroSkinCfg.heroId : 0;
            if (!SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(7, HeroId))
            {
                string text = 100001.GetStringById();
                UIPanelManager.ShowTipsWithText(text);
                return false;
            }
            else
            {
                SimpleSingleton<DataManager>.Instance.GlobalData.CurSkinID = itemId;
                PanelEvents.notifier.DispatchCmd("PANEL_BUY_SKIN_OPEN", new int[] { 2, itemId });
                return true;
            }
        }

        /// <summary>
        /// The ids are read from the row itself here; the hero-or-skin branch follows the tab's
        /// Type rather than the entry's own type.
        /// </summary>
        bool OnItemClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            int itemId = UIGlobalFunction.Instance.GetDataByObj(obj, "ItemID");

            // 英雄類
            if (Type == STORE_HERO_NATURAL.BUY_TYPE_HERO)
            {
                if (!SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(7, itemId))
                {
                    string text = 100001.GetStringById();
                    UIPanelManager.ShowTipsWithText(text);
                    return false;
                }
                else
                {
                    SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID = itemId;
                    // The store view is hidden before the detail panel opens; for a skin the
                    // detail shown is that of the skin's hero.
                    mlogic.mView.HidePanel(true);
                    PanelEvents.notifier.DispatchCmd("PANEL_HERO_DETAILINFO_OPEN", null);
                }
            }
            // 皮膚類
            else
            {
                X_Skin.Data.Values xHeroSkinCfg = UIGlobalFunction.Instance.GetSkinInfoById(itemId);
                int HeroId = xHeroSkinCfg != null ? xHeroSkinCfg.heroId : 0;
                if (!SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(7, HeroId))
                {
                    string text = 100001.GetStringById();
                    UIPanelManager.ShowTipsWithText(text);
                    return false;
                }
                else
                {
                    SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID = HeroId;
                    mlogic.mView.HidePanel(true);
                    PanelEvents.notifier.DispatchCmd("PANEL_HERO_DETAILINFO_OPEN", null);
                }
            }

            return true;
        }

        public void SetMultItemClear()
        {
        }

        /// <summary>
        /// Entries that are owned drop out only when the view's hide flag is set. Page state 0
        /// accepts every storesmalltype; otherwise the entry's storesmalltype must match it.
        /// Example: with page state 2, an entry of small type 2 shows and one of small type 3 does
        /// not.
        /// </summary>
        bool CanShow(int type, bool IsHave)
        {
            if (IsHave && mStoreHeroView.mIsHide == true)
                return false;

            if ((int)mStoreHeroView.mCurPageState == 0)
                return true;

            return type == (int)mStoreHeroView.mCurPageState;
        }

        /// <summary>
        /// Removes handlers from every tracked row and its "BtnBuy" child, then drops all
        /// references; unlike RemoveEvents it does not skip null rows.
        /// </summary>
        public void OnDestory()
        {
            obj = null;
            mMultplyItem = null;
            mlogic = null;

            if (null != mHeroList)
            {
                for (int i = 0, icnt = mHeroList.Count; i < icnt; i++)
                {
                    UGUIClickHandler.Get(mHeroList[i]).RemoveAllHandler(true);
                    UGUIClickHandler.Get(mHeroList[i].FindChildObj("BtnBuy")).RemoveAllHandler(true);
                }

                mHeroList.Clear();
                mHeroList = null;
            }

            if (null != mHeroIdList)
            {
                mHeroIdList.Clear();
                mHeroIdList = null;
            }

            mStoreHeroView = null;
        }

        /// <summary>
        /// Null rows are skipped so that destroyed objects do not stop the remaining rows from
        /// being cleaned.
        /// </summary>
        void RemoveEvents()
        {
            if (null != mHeroList)
            {
                for (int i = 0, icnt = mHeroList.Count; i < icnt; i++)
                {
                    GameObject curObj = mHeroList[i];
                    if (curObj == null) continue;

                    UGUIClickHandler.Get(curObj).RemoveAllHandler(true);
                    UGUIClickHandler.Get(curObj.FindChildObj("BtnBuy")).RemoveAllHandler(true);
                }
            }
        }

        #region IDisposable

        private bool mDisposed = false;

        /// <summary>
        /// The mDisposed flag makes any call after the first return immediately.
        /// </summary>
        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }

            // Handlers are removed while mHeroList is still populated, before the references are
            // released.
            RemoveEvents();

            obj = obj.TryDispose();
            mMultplyItem = mMultplyItem.TryDispose();
            mlogic = null;

            mHeroList = mHeroList.TryDispose();
            mHeroIdList = null;
            mStoreHeroView = null;
        }

        #endregion
    }
}
