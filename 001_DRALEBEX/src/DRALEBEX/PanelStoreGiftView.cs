/*
 * Shows the gift-bundle tab of the store panel. It fetches the mall config entries of the gift big
 * type and has a MultplyItem container create one frame per entry. Each frame is filled with
 * price, discount, purchase-limit, badge and icon data. Frames are created and recorded only while
 * mGiftItem is null; later refreshes, on show or after a purchase, rewrite the recorded frames by
 * index. SetInfo stores the entry's type, id, buy type, limit and bought count on the frame
 * object, and OnItemClick reads them back to either show a limit tip or open the buy panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using TBL.X_Item;
using DataConfig;
using dataconfig;
using UnityEngine.EventSystems;
using TBL.X_Recharge;

namespace DRALEBEX
{

/// <summary>
/// Sub-page owned by a PanelStoreView; the parent's mIconLoader is used to load every gift image.
/// </summary>
public class PanelStoreGiftView : BasePanelSubPageView
{

    #region public method
    /// <summary>
    /// The lists must exist before Init runs, since Init clears mGiftInfoList before replacing it.
    /// </summary>
    public PanelStoreGiftView(GameObject obj, PanelStoreView parentView)
    {
        mParentView = parentView;
        mGiftInfoList = new List<x_mall_conf>();
        mGiftFrameList = new List<GameObject>();
        RootObj = obj;
        Init();
    }
    
    public override void Init()
    {
        mGiftInfoList.Clear();
        // The fetched list replaces the field; the Clear above only empties the previous list
        // object.
        mGiftInfoList = UIGlobalFunction.Instance.GetItemListByType((int)ShopBigType.Gift);
    }

    public override void InitEvent()
    {
        base.InitEvent();
    }

    /// <summary>
    /// Click handlers are removed from each recorded frame before the frame list is dropped.
    /// </summary>
    public override void OnDestroy()
    {
        mGiftItem = null;
        mGiftInfoList.Clear();
        mGiftInfoList = null;
        for(int i = 0, len = mGiftFrameList.Count; i < len; i++)
        {
            UGUIClickHandler.Get(mGiftFrameList[i]).RemoveAllHandler(true);
        }
        mGiftFrameList.Clear();
        mGiftFrameList = null;
        base.OnDestroy();
    }

    public override void OnHide()
    {
        // Dropping mGiftItem makes the next UpDataGiftList fetch the container again and rebuild
        // all frames from scratch.
        mGiftItem = null;
        RootObj.SetActive(false);
    }

    public override void OnShow()
    {
        RootObj.SetActive(true);
        // The entries are fetched again on every show, so the frame count follows the current
        // config.
        mGiftInfoList = UIGlobalFunction.Instance.GetItemListByType((int)ShopBigType.Gift);
        UpDataGiftList();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void UpdateRedPointer()
    {
        base.UpdateRedPointer();
    }

    // 购买礼包成功后的回调
    public void OnBuyGiftSuccess()
    {
        UpDataGiftList();
    }

    /// <summary>
    /// With no container it builds frames; otherwise it only rewrites the frames already recorded.
    /// </summary>
    void UpDataGiftList()
    {
        if (null == mGiftItem)
        {
            mGiftFrameList.Clear();
            mGiftItem = RootObj.GetChildUIScript<MultplyItem>("GiftListPanel/GiftListContains");
            // CreateGiftFrame is called once per index, and frames are appended in that order, so
            // mGiftFrameList[i] pairs with mGiftInfoList[i].
            mGiftItem.SetAndExeOnInit(mGiftInfoList.Count, CreateGiftFrame);
        }
        else
        {
            // The loop runs over the recorded frames, not the entries, and uses each frame's index
            // to pick its entry.
            for (int i = 0; i < mGiftFrameList.Count; i++)
                SetInfoToGiftFrame(mGiftFrameList[i].transform, i);
        }        
    }
    #endregion
    void CreateGiftFrame(Transform trans, int index)
    {        
        mGiftFrameList.Add(trans.gameObject);
        SetInfoToGiftFrame(trans, index);     
    }

    void SetInfoToGiftFrame(Transform trans, int index)
    {
        x_mall_conf data = mGiftInfoList[index];
        // Null entries and entries whose active flag is not 1 are hidden.
        if (null != data && data.active == 1)
        {
            trans.gameObject.SetActive(true);
            int limitTime = data.time_limit;
            // A time_limit of 0 means the gift has no sale window.
            if (0 == limitTime)
            {
                SetInfo(data, trans, false);
            }
            else
            {
                // 限时礼包
                int titleTime = (int)DataManager.Instance.GlobalData.CurServerTime;
                int sellColTime = (int)data.sell_time_dt;
                // The window runs from sell_time_dt for time_limit days, e.g. start 1000 with
                // limit 2 ends at 1000 + 172800 = 173800 seconds.
                int endTime = sellColTime + limitTime * 24 * 3600;
                // Both ends are inclusive; outside the window the frame is hidden.
                if (titleTime <= endTime && titleTime >= sellColTime)
                {
                    // 处于限时之类
                    // 显示限时
                    StoreGiftItemDesc script = trans.GetComponent<StoreGiftItemDesc>();
                    script.mDaytips.sprite = UIGlobalFunction.Instance.GetItemSpriteByIconName("shop_yeqian_day");
                    int sellTime = endTime - titleTime;
                    // Remaining seconds become whole days rounded down, with at least 1 shown:
                    // 108000 s (30 h) gives 1, and 18000 s (5 h) gives 0, raised to 1.
                    sellTime = sellTime / 60 / 60 / 24;
                    sellTime = sellTime > 0 ? sellTime : 1;
                    script.mDatText.text = string.Format(ExtensionMethods.GetStringById(30325), sellTime);
                    SetInfo(data, trans, true, sellTime);
                }
                else
                {
                    trans.gameObject.SetActive(false);
                }
            }
        }
        else
            ExtensionMethods.SetActive2(trans.gameObject, false);
    }

    void SetInfo(x_mall_conf data, Transform trans, bool isShowTip = false, int sellTime = 0)
    {
        // Index 0 of each array drives the gold slot and index 1 the diamond slot; a nonzero buy
        // type is used as an item id for that currency's icon.
        int initBuyType = data.initialbuy_type[0]; //金钱 0钻石
        int buyMoneyType = data.initialbuy_type[1]; //0时 为 金钱购买
        int discountCnt = data.discountbuy_cnt[0];      // 折扣金钱
        int discountDiamend = data.discountbuy_cnt[1];  // 折扣钻石
        int initCnt = data.initialbuy_cnt[0];   // 原价金钱
        int initDiamend = data.initialbuy_cnt[1];   // 原价钻石

        // Both flags start from isShowTip and are set true by either discount branch below.
        bool isDiscount1 = isShowTip;       // 显示折扣 false不打折 true打折
        bool isDiscount = isShowTip;        // 显示默认折扣角标 false 不显示 true显示默认状态
        bool isLimit = false;
        string discount = string.Empty;
        int type = data.storesmalltype;     // 1 大角标  para为itemid
        UIGlobalFunction uiFunc = UIGlobalFunction.Instance;

        // LimitNum and BuyNum are reset to 0 here because frames are reused; they are overwritten
        // below only when a buy limit applies.
        uiFunc.AddObj2IdData(trans.gameObject, "Type", data.storebigtype);
        uiFunc.AddObj2IdData(trans.gameObject, "BuyType", data.initialbuy_type[0]);
        uiFunc.AddObj2IdData(trans.gameObject, "Id", data.id);
        uiFunc.AddObj2IdData(trans.gameObject, "LimitNum", 0);
        uiFunc.AddObj2IdData(trans.gameObject, "BuyNum", 0);

        StoreGiftItemDesc script = trans.GetComponent<StoreGiftItemDesc>();
        string itemName = string.Empty;

        if (initBuyType != 0)
            script.mGoldImage.sprite = UIGlobalFunction.Instance.GetIconByItemId(initBuyType);
        else
        {
            script.mGoldImage.gameObject.SetActive(false);
            script.mGoldText.gameObject.SetActive(false);
        }

        // The diamond slot is hidden when there is no second currency or the gift is bought with
        // cash.
        if (buyMoneyType != 0 && initBuyType != (int)ShopPurChaseType.BUY_CASH)
            script.mDiamendImage.sprite = UIGlobalFunction.Instance.GetIconByItemId(buyMoneyType);
        else
        {
            script.mDiamendImage.gameObject.SetActive(false);
            script.mDiamendText.gameObject.SetActive(false);
        }
        int shopType = data.initialbuy_type[0];

        // 设置购买金币显示
        script.mInitGoldText.gameObject.SetActive(false);
        // A discount shows only when the discounted price lies strictly between 0 and the original
        // price.
        if (discountCnt != 0 && discountCnt > 0 && discountCnt < initCnt)
        {
            script.mGoldText.SetText(discountCnt.ToString());
            script.mInitGoldText.SetText(initCnt.ToString());
            script.mInitGoldText.gameObject.SetActive(true);

            float discount2 = (float)discountCnt / (float)initCnt;
            int x = Mathf.FloorToInt(discount2 * 100);
            // Percent off is 100 minus the floored price ratio: 80 of 100 gives 80, so 20; 2 of 3
            // gives 66, so 34.
            x = 100 - x;
            discount = string.Format(ExtensionMethods.GetStringById(30326), x.ToString());
            isDiscount = true;
            isDiscount1 = true;
        }
        else if (shopType == (int)DataConfig.ShopPurChaseType.BUY_CASH)
        {
            // The cash price is shifted left by half its preferred width to centre it on x = 75,
            // e.g. a width of 40 puts it at 55. Without recharge data the text keeps its old
            // content at 75.
            script.mGoldText.transform.SetLocalPositionX(75f);
            TBL.X_Recharge.Data.Values rechargeData = uiFunc.GetRechargeDataByItem(data.id);
            if (null != rechargeData)
            {
                string productID = PurchaseLogic.Current.GetProductID(rechargeData);
                script.mGoldText.SetText(PurchaseLogic.Current.GetProductPrice(productID));
                float textWigth = script.mGoldText.preferredWidth;
                script.mGoldText.transform.SetLocalPositionX(75f - (textWigth / 2f));
            }
        }
        else
        {
            script.mGoldText.SetText(initCnt.ToString());
        }

        // 设置购买钻石显示
        if (discountDiamend != 0 && discountDiamend > 0 && discountDiamend < initDiamend)
        {
            script.mDiamendText.SetText(discountDiamend.ToString());
            float discount2 = (float)discountDiamend / (float)initDiamend;
            int x = Mathf.FloorToInt(discount2 * 100);
            x = 100 - x;
            discount = string.Format(ExtensionMethods.GetStringById(30326), x.ToString());
            isDiscount = true;
            isDiscount1 = true;
        }
        else
        {
            // mDatText is shown again below whenever a badge applies.
            script.mDatText.gameObject.SetActive(false);
            script.mDiamendText.SetText(initDiamend.ToString());
        }

        // 限制数量
        script.mTimeLimitText.SetTextById(79);
        if (data.buy_limit_type != 0)
        {
            string txt = GetLimitTimeTextByType(data.refresh_time_type);
            int buyNum = DataManager.Instance.PlayerInfo.GetLimitGoodsNum(data.id);
            // For cash gifts with no purchase on record, a PlayerPrefs flag keyed by the gift id
            // counts as one purchase.
            if (buyNum == 0 && shopType == (int)DataConfig.ShopPurChaseType.BUY_CASH)
            {
                bool isbuy = false;
                string id = data.id.ToString();
                if (PlayerPrefs.HasKey(id))
                {
                    isbuy = PlayerPrefs.GetInt(id) == 1;
                    buyNum = isbuy ? buyNum + 1 : buyNum;
                }
            }
            int limitNum = data.buy_limit_num;
            // The label for the refresh type is used as a format string filled with
            // "bought/limit", e.g. "1/3"; an unknown type yields an empty label.
            string limitText = string.Format(txt, buyNum + "/" + limitNum);
            script.mTimeLimitText.SetText(limitText);
            uiFunc.AddObj2IdData(trans.gameObject, "LimitNum", limitNum);
            uiFunc.AddObj2IdData(trans.gameObject, "BuyNum", buyNum);

            // A gift counts as sold out only at exact equality, which grays the limit area and
            // swaps the gift price text.
            isLimit = limitNum == buyNum;
        }

        // 设置角标（折扣，时间，NEW，热门）
        script.mDaytips.gameObject.SetActive(true);
        script.mDatText.gameObject.SetActive(true);
        if (isShowTip)
        {
            script.mDatText.SetText(string.Format(ExtensionMethods.GetStringById(30325), sellTime));
            script.mDaytips.sprite = uiFunc.GetResourceCommonSpriteByName("day");
        }
        else if (data.tagging == 1)
        {
            script.mDatText.SetTextById(30324);
            script.mDaytips.sprite = uiFunc.GetItemSpriteByIconName("new");
        }
        else if (isDiscount)
        {
            script.mDatText.SetText(discount);
            script.mDaytips.sprite = uiFunc.GetResourceCommonSpriteByName("discount");
        }
        else if (data.tagging == 2)
        {
            script.mDatText.SetTextById(30307);
            script.mDaytips.sprite = uiFunc.GetResourceCommonSpriteByName("hot");
        }
        else
        {
            script.mDaytips.gameObject.SetActive(false);
            script.mDatText.gameObject.SetActive(false);
        }

        TBL.X_Item.Data.Values itemValue = null;
        // Icon, name and gift pricing are set only when the item config exists; otherwise the name
        // stays empty.
        if (TBL.X_Item.Data.map.TryGetValue(data.itemid, out itemValue))
        {
            if (null != mParentView && null != mParentView.mIconLoader)
            {
                // storesmalltype 1 shows the big gift image and hides the normal one.
                if (type == 1)
                {
                    script.mBigGiftImage.gameObject.SetActive2(true);
                    script.mGiftImage.gameObject.SetActive2(false);
                    mParentView.mIconLoader.AddLoadIcon(script.mBigGiftImage, data.itemid);
                }
                else
                {
                    script.mBigGiftImage.gameObject.SetActive2(false);
                    script.mGiftImage.gameObject.SetActive2(true);
                    mParentView.mIconLoader.AddLoadIcon(script.mGiftImage, data.itemid);
                }
            }
               
            itemName = ExtensionMethods.GetStringById(itemValue.name);

            // 礼包折扣是另一种算法
            if (itemValue.features_type == (int)ItemBigType.Gift && shopType != (int)ShopPurChaseType.BUY_CASH)
            {
                IntXY xy = uiFunc.GetGiftPriceWithoutOwner(data);
                string firstStr = isLimit ? ExtensionMethods.GetStringById(87) : xy.x.ToString();
                Vector3 newp = isLimit ? new Vector3(27f, 0f) : new Vector3(74f, 0f);
                script.mGoldText.SetText(firstStr);
                script.mInitGoldText.SetText(xy.y.ToString());
                script.mGoldText.transform.SetAnchoridPosition(newp);
                script.mGoldImage.gameObject.SetActive(!isLimit);
            }
        }

        GrayUtils.SetObjAndChildsGrayForMask(script.mTimeLimitText.transform.parent.gameObject, isLimit);

        script.mGiftName.SetText(itemName);

        // 是否显示金币钱，钻石图片
        if (shopType == (int)ShopPurChaseType.BUY_CASH)
        {
            script.mGoldImage.gameObject.SetActive(false);
            script.mDiamendImage.gameObject.SetActive(false);
        }
        
        // Existing handlers are removed first so repeated refreshes of the same frame do not stack
        // OnItemClick.
        UGUIClickHandler.Get(trans.gameObject).RemoveAllHandler(true);
        UGUIClickHandler.Get(trans.gameObject).onPointerClick += OnItemClick;
       
    }

    #region help method
    // 根据刷新时间生成文本
    string GetLimitTimeTextByType(int type)
    {
        // Refresh types 0 to 3 each map to a label format string; any other value gives an empty
        // string.
        switch (type)
        {
            case 0: { return ExtensionMethods.GetStringById(30321); }
            case 1: { return ExtensionMethods.GetStringById(30318); }
            case 2: { return ExtensionMethods.GetStringById(30319); }
            case 3: { return ExtensionMethods.GetStringById(30320); }
            default: { return string.Empty; }
        }
    }

    // 所有的点击都走这里
    bool OnItemClick(GameObject obj, PointerEventData data)
    {
        UIGlobalFunction ui = UIGlobalFunction.Instance;
        int type = ui.GetDataByObj(obj, "Type");        // 物品类型
        int id = ui.GetDataByObj(obj, "Id");            // 物品ID
        int buyType = ui.GetDataByObj(obj, "BuyType");  // 物品购买类型
        int limitNum = ui.GetDataByObj(obj, "LimitNum");    // 物品限购数量
        int buyNum = ui.GetDataByObj(obj, "BuyNum");        // 物品已购买数量

        if (limitNum != 0 && buyNum != 0 && buyNum >= limitNum)
        {
            UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(30322));
            return false;
        }

        // Otherwise the gift id is sent in a one-element array with the buy-panel command.
        PanelEvents.notifier.DispatchCmd("PANEL_BUY_ITEM_OPEN", new int[] { id });

        return true;
    }
    #endregion
    #region DISPOSE

    /// <summary>
    /// Null entries are skipped so disposal works on partly destroyed frames.
    /// </summary>
    void RemoveEvents()
    {
        GameObject obj = null;
        for (int i = 0, len = mGiftFrameList.Count; i < len; ++i)
        {
            obj = mGiftFrameList[i];
            if (null != obj) {
                UGUIClickHandler.Get(obj).RemoveAllHandler(true);
            }
        }
    }
    public override void Dispose()
    {
        // The flag makes Dispose run its steps only once.
        if (mDisposed)
            return;
        else
            mDisposed = true;

        base.Dispose();
        RemoveEvents();
        // TryDispose's return value is assigned back to each field.
        mGiftItem = mGiftItem.TryDispose();
        mGiftInfoList = null;
        mGiftFrameList = mGiftFrameList.TryDispose();
        mParentView = null;
    }
    #endregion
    #region Fields
    /// <summary>
    /// A null container means the frames must be rebuilt on the next refresh.
    /// </summary>
    MultplyItem mGiftItem;
    List<x_mall_conf> mGiftInfoList;
    /// <summary>
    /// The frames are kept in creation order, aligned by index with mGiftInfoList.
    /// </summary>
    List<GameObject> mGiftFrameList;
    PanelStoreView mParentView;
    const int BUY_CASH = 3;
    bool mDisposed = false;
    #endregion 
}
}
