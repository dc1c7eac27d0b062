/*
 * Shows a purchase popup for several kinds of buys, chosen by the ItemType of the BuyItemTipsParm
 * passed to OnShow. Each branch reads the player's balance for a currency id with GetNowMoney and
 * compares it with a price taken from a config table or from the parameter. If the player can pay,
 * the branch either sends the request at once and closes, or shows the popup with a message and
 * binds the sure button to one handler. If the player cannot pay, OnUnEnoughType maps the currency
 * id to a popup whose sure button leads to a store or recharge panel. CurBuyType, CurPrice,
 * MoneyIndex and the looked-up table rows are shared between the price checks and the send
 * methods, so the send methods must run after those checks.
 */
using dataconfig;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using proto;



namespace DRALEBEX
{
    public partial class PanelBuyItemTipsView : BasePanelAdapter
    {
        /// <summary>
        /// MALL is 1, so the rest run from 2 to 11. A zero value matches no member and falls to the
        /// empty default branch in OnShow.
        /// </summary>
        public enum ItemType
        {
            MALL=1,
            RUNESLOT,
            RUNEPAGE,
            DRAWBOX,
            DRAWBUY,
            REFRESHCHEST,
            LUCKYWHEEL,
            MYSTERMALL,
            MYSTERYREFRESH,
            BATTLECARDGIFTBAG,
            LEVELUPRUNE,
        }

        /// <summary>
        /// Marks the panel as content and sets the prefab it loads.
        /// </summary>
        public PanelBuyItemTipsView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BUY_TIPS);
        }

        GameObject mBtnCancel = null;
        GameObject mBtnSure = null;
        Text mPopTittle = null;
        Text mPopDesc = null;
        Transform mTopRightIcon = null;

        /// <summary>
        /// Taken from the first show parameter and given back to its pool in OnDestroy.
        /// </summary>
        BuyItemTipsParm mParm;

        /// <summary>
        /// mallData, runeSlotData, CurBuyType, CurPrice and MoneyIndex are filled by the price
        /// checks and read later by the Send methods.
        /// </summary>
        x_mall_conf mallData;
        TBL.X_MysteryMall.Data.Values mMysterMallData;
        TBL.X_RuneSlot.Data.Values runeSlotData;
        int CurBuyType = 0;
        int CurPrice = 0;
        int OwnMoney = 0;
        int MoneyIndex = 0;

        GameObject mPopView;
        Action mCloseCallBack = null;
        Action mSureBtnCallBack = null;
        /// <summary>
        /// The two callbacks can only be set from outside; OnHide clears them, so they last one
        /// showing.
        /// </summary>
        public Action CloseBtnCallBack { set { mCloseCallBack = value; } }
        public Action SureBtnCallBack { set { mSureBtnCallBack = value; } }


        /// <summary>
        /// The title and the sure-button label are set once here by string id; the description text
        /// changes with each case.
        /// </summary>
        public override void Init()
        {
            mBtnCancel = FindChildObj("BuyTipsPop/BtnCancel");
            mBtnSure = FindChildObj("BuyTipsPop/BtnSure");
            mPopTittle = GetChildUIScript<Text>("BuyTipsPop/root/TipsTittle");
            mPopDesc = GetChildUIScript<Text>("BuyTipsPop/TipsDesc");
            mPopTittle.SetTextById(30329);
            mPopView = FindChildObj("BuyTipsPop");
            mBtnSure.GetChildUIScript<Text>("Text").SetTextById(11010);
        }

        /// <summary>
        /// Only cancel is bound here, because the sure button's action differs per case and is
        /// rebound each time.
        /// </summary>
        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnCancel).onPointerClick += OnClickCancelBtn;
        }

        public override void OnDestroy()
        {
            UGUIClickHandler.Get(mBtnCancel).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnSure).RemoveAllHandler(true);
            mParm.Release();
        }

        /// <summary>
        /// Resets per-show state and strips the sure-button handlers, so a later showing cannot
        /// fire a handler left from this one.
        /// </summary>
        public override void OnHide()
        {
            mallData = null;
            runeSlotData = null;
            MoneyIndex = 0;
            mCloseCallBack = null;
            mSureBtnCallBack = null;
           UGUIClickHandler.Get(mBtnSure).RemoveAllHandler(true);
        }

        /// <summary>
        /// The popup starts hidden; branches that need a confirmation or a shortfall message turn
        /// it on, and branches that send directly close the panel. A null parameter closes the
        /// panel at once.
        /// </summary>
        public override void OnShow()
        {
            if(m_params.Length > 0)
            {
                mParm = m_params[0] as BuyItemTipsParm;
            }
            if (mParm != null)
            {
                mCloseCallBack = mParm.CloseCallBack;
                mPopView.SetActive2(false);
                switch (mParm.ItemType)
                {
                    // An affordable mall item is bought at once, with no confirmation step.
                    case ItemType.MALL:
                        { OnBuyMallItemFirst();
                            break;
                        }
                    case ItemType.RUNESLOT:
                        BuyRuneSlot();
                        break;
                    case ItemType.RUNEPAGE:
                          BuyRunePage();
                        break;
                    case ItemType.DRAWBOX:
                        OnDrawBox(); break;
                    case ItemType.DRAWBUY:
                        OnDrawBuy(); break;
                    case ItemType.REFRESHCHEST:
                        OnRefreshChest();
                        break;
                    case ItemType.LUCKYWHEEL:
                        OnWheelLucky();
                        break;
                    case ItemType.MYSTERMALL:
                        OnMysterMallBuy();
                        break;
                    case ItemType.MYSTERYREFRESH:
                        OnMystreRefresh();
                        break;
                    case ItemType.BATTLECARDGIFTBAG:
                        OnBattleCardGiftBag();
                        break;
                    case ItemType.LEVELUPRUNE:
                        OnLevelUpRuneUnEnoughEnegry();
                        break;
                    default:
                        break;
                }

            }
            else
            {
                ClosePanel();
            }
        }
        /// <summary>
        /// MoneyIndex and mallData come from GetMallPriceByType, and consume_item_count is the
        /// total CurPrice, not the unit price. The panel is not closed here.
        /// </summary>
        void SendBuyItemCmd()
        {
            MallBuyReq pb = new MallBuyReq();
            pb.consume_index = (uint)MoneyIndex;
            pb.mall_conf_id = (uint)mallData.id;
            pb.item_count = (uint)mParm.BuyNum;
            pb.consume_item_count = CurPrice;
            pb.consume_item_id = (uint)CurBuyType;
            pb.item_id = (uint)mParm.ItemId;
            NetworkManagerSend.Instance.SendCmd(0x20034u, 0x20035u, pb);
        }


        /// <summary>
        /// Built from mParm and the CurPrice computed in OnMysterMallBuy; sends and then closes.
        /// </summary>
        void SendBuyMysterMallCmd()
        {
            MysteryMallBuyReq pb = new MysteryMallBuyReq();
            pb.buy_times =(uint)mParm.BuyNum;
            pb.mall_conf_id = mParm.MallId;
            pb.unit_cost = CurPrice;
            SimpleSingleton<NetworkManager>.Instance.SendCmd(0x20092u, pb);
            ClosePanel();
        }

        void SendRefreshMysterMallCmd()
        {
            MysteryMallRefreshReq pb = new MysteryMallRefreshReq();
            SimpleSingleton<NetworkManager>.Instance.SendCmd(0x20090u, pb);
            ClosePanel();
        }

        /// <summary>
        /// The currency id and the price both come from constant-table entries 401 and 400. On a
        /// shortfall, only the three listed ids get a popup.
        /// </summary>
        void BuyRunePage()
        {
            var propId = E_ConstantValue.GetIntValue(401);
            var ownMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(propId);
            var curPrice = E_ConstantValue.GetIntValue(400);
            if (ownMoney < curPrice)
            {
                if (propId == 9001)
                    OnUnEnoughDiamend();
                else if (propId == 9000)
                    OnUnEnoughGold();
                else if (propId == 9002)
                    OnUnEnoughCoupon(false);
                return;
            }
            // The panel leaves the stack before the request is sent.
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            RuneV3BuyPageReq buyPage = new RuneV3BuyPageReq();
            buyPage.hero_id = (uint)mParm.ItemId;
            NetworkManagerSend.Instance.SendCmd(0x2005Au, 0x2005Bu, buyPage);
        }

        /// <summary>
        /// The slot row is looked up by MallId and kept in runeSlotData for SendBuyRuneSlot. If no
        /// row is found, nothing happens. A shortfall always goes to OnUnEnoughDiamend, whatever
        /// BuyType is.
        /// </summary>
        void BuyRuneSlot()
        {
            if(TBL.X_RuneSlot.Data.map.TryGetValue(mParm.MallId,out runeSlotData))
            {
                CurPrice = runeSlotData.price;
                OwnMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(mParm.BuyType);
                if(CurPrice <= OwnMoney)
                {
                    SendBuyRuneSlot();
                }
                else
                {
                    OnUnEnoughDiamend();
                }
            }
        }

        void SendBuyRuneSlot()
        {
            RuneSlotBuyReq pb = new RuneSlotBuyReq();
            pb.cost_diamond = CurPrice;
            // Slot ids are 1-based and the index is 0-based, so id 3 sends index 2.
            pb.slot_index = (uint)(runeSlotData.id -1 );
            NetworkManagerSend.Instance.SendCmd(0u, 0u, pb);
            ClosePanel();
        }

        void SendBuyRunePage()
        {
            RunePageBuyReq pb = new RunePageBuyReq();
            pb.cost_diamond = CurPrice;
            NetworkManagerSend.Instance.SendCmd(0u, 0u, pb);
            ClosePanel();
        }


        /// <summary>
        /// initialbuy_type, initialbuy_cnt and discountbuy_cnt are parallel lists, and the first
        /// index whose type equals CurBuyType is used. The discount wins when it is positive.
        /// Example: types [9000, 9001], counts [500, 20], discounts [0, 15] with CurBuyType 9001
        /// gives index 1, so MoneyIndex becomes 1 and the result is 15. With no match, or a null
        /// mallData, the result is 0 and MoneyIndex is left unchanged.
        /// </summary>
        int GetMallPriceByType()
        {
            if(mallData != null)
            {
                for(int i = 0; i < mallData.initialbuy_type.Count; ++i)
                {
                    if (mallData.initialbuy_type[i] == CurBuyType)
                    {
                        int price = mallData.initialbuy_cnt[i];
                        int dis_cnt = mallData.discountbuy_cnt[i];
                        MoneyIndex = i;
                        return dis_cnt > 0 ? dis_cnt : price;
                    }
                }
            }
            return 0;
        }

         /// <summary>
         /// Shows the popup every time, with the price taken from the current battle pass. Only the
         /// shortfall path sets the description and the sure handler.
         /// </summary>
         void OnBattleCardGiftBag()
        {
            mPopView.SetActive2(true);
            CurBuyType = mParm.BuyType;
            var bpData = SimpleSingleton<BattleCardModel>.Instance.GetCurBattlePass();
            CurPrice = bpData.compensation_buy_consume_count;
            OwnMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(CurBuyType);
            if (OwnMoney < CurPrice)
            {
                OnUnEnoughType(CurBuyType);
            }
        }

        /// <summary>
        /// The ItemId is used as a money id to get a name, which is formatted into string 7017.
        /// Sure leads to the energy purchase.
        /// </summary>
        void OnLevelUpRuneUnEnoughEnegry()
        {
            mPopView.SetActive2(true);
            String moneyName = UIGlobalFunction.Instance.GetMoneyNameById(mParm.ItemId);
            moneyName = string.Format(ExtensionMethods.GetStringById(7017), moneyName);
            mPopDesc.SetText(moneyName);
            UGUIClickHandler.Get(mBtnSure).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnSure).onPointerClick += OpenBuyEnegryView;
        }

        /// <summary>
        /// Runs the sure callback, closes, then tries to open mall item 123.
        /// </summary>
        bool OpenBuyEnegryView(GameObject obj, PointerEventData data)
        {
            DisSureCallback();
            ClosePanel();
            BuyGlodOrDiamend(123);
            return true;
        }



        /// <summary>
        /// Returns silently when MallId has no store row. An item whose features_type is 9 takes
        /// its unit price from GetGiftPriceWithoutOwner instead of the table. The total is the unit
        /// price times BuyNum: 15 × 3 gives 45.
        /// </summary>
        void OnBuyMallItemFirst()
        {
            if (!MallConfigExt.MallStoreIdItemList.TryGetValue(mParm.MallId, out mallData)) return;

            CurBuyType = mParm.BuyType;
            int price = GetMallPriceByType();
            TBL.X_Item.Data.Values itemData;
            if (TBL.X_Item.Data.map.TryGetValue(mallData.itemid, out itemData)) {
                if (itemData.features_type == 9)
                {
                    price = UIGlobalFunction.Instance.GetGiftPriceWithoutOwner(mallData).x;
                }
            }
            CurPrice = price * mParm.BuyNum;
            OwnMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(CurBuyType);
            if (OwnMoney >= CurPrice)
            {
                SendBuyItemCmd();
            }
            else
            {
                OnUnEnoughType(CurBuyType);
            }
        }

        /// <summary>
        /// The parameter price is compared as is, without multiplying by a count. The check stores
        /// CurBuyType but not CurPrice.
        /// </summary>
        void OnWheelLucky()
        {
            DataPlayerInfo info = SimpleSingleton<DataManager>.Instance.PlayerInfo;

            var mallPrice = mParm.Price;
            var MallPriceType = mParm.BuyType;
            CurBuyType = mParm.BuyType;
            OwnMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(MallPriceType);
            if (OwnMoney >= mallPrice)
            {
                SendLuckyWheel();
            }
            else
            {
                OnUnEnoughMoney(MallPriceType);
            }
        }

        /// <summary>
        /// Same check as the lucky wheel; an affordable draw is sent with no confirmation.
        /// </summary>
        void OnDrawBox()
        {
            DataPlayerInfo info = SimpleSingleton<DataManager>.Instance.PlayerInfo;

            var mallPrice = mParm.Price;
            var MallPriceType = mParm.BuyType;
            CurBuyType = mParm.BuyType;
            OwnMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(MallPriceType);
            if (OwnMoney >= mallPrice)
            {
                SendDrawReq();
            }
            else
            {
                OnUnEnoughMoney(MallPriceType);
            }
        }


        /// <summary>
        /// The close callback runs before the shortfall popup appears, even though the panel stays
        /// open to show it.
        /// </summary>
        void OnUnEnoughMoney(int PriceType)
        {
            if (mCloseCallBack != null)
                mCloseCallBack();
             OnUnEnoughType(PriceType);
        }



        /// <summary>
        /// An affordable buy shows a confirmation; sure then goes through OnClickSureBuy to
        /// SendDrawBuyReq.
        /// </summary>
        void OnDrawBuy()
        {
            DataPlayerInfo info = SimpleSingleton<DataManager>.Instance.PlayerInfo;

            var mallPrice = mParm.Price;
            var MallPriceType = mParm.BuyType;
            CurBuyType = mParm.BuyType;
            OwnMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(MallPriceType);
            if (OwnMoney >= mallPrice)
            {
                OnBoxBuyTips(mallPrice);
            }
            else
            {
                OnUnEnoughMoney(MallPriceType);
            }
        }

        /// <summary>
        /// String 30393 is formatted with the price, and sure sends the refresh.
        /// </summary>
        void OnRefreshChestTips(int price)
        {
            mPopView.SetActive2(true);
            mPopDesc.SetText(string.Format(ExtensionMethods.GetStringById(30393),price));
            UGUIClickHandler.Get(mBtnSure).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnSure).onPointerClick += SendRefreshChest;
        }

        /// <summary>
        /// A shortfall here skips OnUnEnoughType; it closes the panel and shows string 30437 as a
        /// floating tip.
        /// </summary>
        void OnRefreshChest()
        {
            DataPlayerInfo info = SimpleSingleton<DataManager>.Instance.PlayerInfo;

            var price = mParm.Price;
            var priceType = mParm.BuyType;
            OwnMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(priceType);
            if (OwnMoney >= price)
            {
                OnRefreshChestTips(price);
            }
            else
            {
                ClosePanel();
                 UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(30437));
            }
        }

        /// <summary>
        /// Hides this panel and also removes it from the panel stack.
        /// </summary>
        void ClosePanel()
        {
            this.HidePanel(true);
            UIPanelManager.HidePanelByTypeFromStack(this, true);
        }


        /// <summary>
        /// The reset request carries the mall id, currency id and price straight from mParm. The
        /// sure callback runs before the panel closes.
        /// </summary>
        bool SendRefreshChest(GameObject obj, PointerEventData data)
        {
            ResetMallPurchaseQuotaReq req = new ResetMallPurchaseQuotaReq();
            req.mall_conf_id = mParm.MallId;
            req.consume_id = mParm.BuyType;
            req.consume_count = mParm.Price;
            SimpleSingleton<NetworkManager>.Instance.SendCmd(0x2013Eu, req);
            DisSureCallback();
            ClosePanel();
            return true;
        }

        /// <summary>
        /// After sending, a 3-second cooldown is registered for the command id.
        /// </summary>
        void SendDrawReq()
        {
            MysteryBoxLuckyDrawReq req = new MysteryBoxLuckyDrawReq();
            req.group_id = (uint)mParm.GroupId;
            SimpleSingleton<NetworkManager>.Instance.SendCmd(0x20082u, req);
            ReqCDTool.Instance.AddCDTime(0x20082u, 3.0f, string.Empty);
            ClosePanel();
        }

        /// <summary>
        /// While the command's cooldown is active nothing is sent, but the panel still closes.
        /// </summary>
        void SendLuckyWheel()
        {
            if (!ReqCDTool.Instance.CheckCDTime(0x20140u))
            {
                DrawLuckyWheelReq req = new DrawLuckyWheelReq();
                req.consume_item_count = mParm.Price;
                req.consume_item_id = mParm.BuyType;
                SimpleSingleton<NetworkManager>.Instance.SendCmd(0x20140u, req);
                ReqCDTool.Instance.AddCDTime(0x20140u, 3.0f, string.Empty);
            }


            ClosePanel();
        }

        void SendDrawBuyReq()
        {
            MysteryBoxLuckyBuyReq req = new MysteryBoxLuckyBuyReq();
            req.group_id = (uint)mParm.GroupId;
            SimpleSingleton<NetworkManager>.Instance.SendCmd(0x20084u, req);
            ClosePanel();
        }

        /// <summary>
        /// Sure leads to the purchase of mall item 110.
        /// </summary>
        void OnUnEnoughGold()
        {
            mPopView.SetActive2(true);
            var stringID = 30464;
            mPopDesc.SetTextById(stringID);
            UGUIClickHandler.Get(mBtnSure).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnSure).onPointerClick += BuyGold;
        }

        bool BuyGold(GameObject obj, PointerEventData data)
        {
            DisSureCallback();
            ClosePanel();
            BuyGlodOrDiamend(110);
            return true;
        }

        /// <summary>
        /// Goes on to the coupon popup in its store mode.
        /// </summary>
        void OnUnEnoughDiamend()
        {
            mPopView.SetActive2(true);
            var needNum = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(9002);
            OnUnEnoughCoupon(true);
        }

        /// <summary>
        /// With true it shows text 30328 and sure opens the store for mall item 111. With false it
        /// shows 30330 and sure opens recharge. The old handlers are removed first, so exactly one
        /// is bound.
        /// </summary>
        void OnUnEnoughCoupon(bool IsFromDiamend = false)
        {
            mPopView.SetActive2(true);
            var stringID = IsFromDiamend == true ? 30328 : 30330;
            mPopDesc.SetTextById(stringID);
            UGUIClickHandler.Get(mBtnSure).RemoveAllHandler(true);
            if (IsFromDiamend)
                UGUIClickHandler.Get(mBtnSure).onPointerClick += OpenStoreView;
            else
                UGUIClickHandler.Get(mBtnSure).onPointerClick += OpenRechargeView;
        }




        /// <summary>
        /// String 9611 is formatted into template 7017, and sure goes to the energy purchase.
        /// </summary>
        void OnUnEnoughEnergy()
        {
            mPopView.SetActive2(true);
            String name = ExtensionMethods.GetStringById(9611);
            mPopDesc.SetTextById(7017, name);
            UGUIClickHandler.Get(mBtnSure).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnSure).onPointerClick += OpenBuyEnegryView;
        }

        /// <summary>
        /// An affordable refresh is sent at once and the panel closes.
        /// </summary>
        void OnMystreRefresh()
        {
            CurBuyType = mParm.BuyType;
            CurPrice = mParm.Price;
            OwnMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(CurBuyType);
            if (OwnMoney >= CurPrice)
            {
                SendRefreshMysterMallCmd();
            }
            else
            {
                OnUnEnoughType(CurBuyType);
            }
        }

        /// <summary>
        /// Returns silently when no mystery-mall row exists. When the count and the discount are
        /// equal the count is used; otherwise the discount is. Example: count 100 and discount 80
        /// gives 80, and with BuyNum 2 CurPrice is 160.
        /// </summary>
        void OnMysterMallBuy()
        {
            if (!TBL.X_MysteryMall.Data.map.TryGetValue(mParm.MallId, out mMysterMallData)) return;

            CurBuyType = mParm.BuyType;
            int price = mMysterMallData.consume_item_count == mMysterMallData.consume_item_discount ?
                mMysterMallData.consume_item_count : mMysterMallData.consume_item_discount;
            TBL.X_Item.Data.Values itemData;
            if (TBL.X_Item.Data.map.TryGetValue(mMysterMallData.item_id, out itemData))
            {
                if (itemData.features_type == 9)
                {
                    price = UIGlobalFunction.Instance.GetGiftPriceWithoutOwner(mallData).x;
                }
            }
            CurPrice = price * mParm.BuyNum;
            OwnMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(CurBuyType);
            if (OwnMoney >= CurPrice)
            {
                SendBuyMysterMallCmd();
            }
            else
            {
                OnUnEnoughType(CurBuyType);
            }
        }


        /// <summary>
        /// Maps currency ids to shortfall popups. Any other id does nothing and leaves the popup as
        /// it was.
        /// </summary>
        void OnUnEnoughType(int type)
        {
            switch (type)
            {
                case 9000:
                    OnUnEnoughGold(); break;
                case 9001:
                    OnUnEnoughDiamend(); break;
                case 9002:
                    OnUnEnoughCoupon();break;
                case 9005:
                    OnHeroDebrisUnEnough();
                    break;
                case 9043:
                    OnUnEnoughEnergy();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Here sure acts like cancel: it closes and runs the close callback.
        /// </summary>
        void OnHeroDebrisUnEnough()
        {
            mPopView.SetActive2(true);
            var stringID = 7016;
            mPopDesc.SetTextById(stringID);
            UGUIClickHandler.Get(mBtnSure).onPointerClick += OnClickCancelBtn;
        }

        /// <summary>
        /// String 30346 is formatted with the price, and sure goes to OnClickSureBuy.
        /// </summary>
        void OnBoxBuyTips(int price)
        {
            mPopView.SetActive2(true);
            mPopDesc.SetText(string.Format(ExtensionMethods.GetStringById(30346), price));
            UGUIClickHandler.Get(mBtnSure).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnSure).onPointerClick += OnClickSureBuy;
        }

        /// <summary>
        /// Runs the caller's sure callback if one is set.
        /// </summary>
        void DisSureCallback()
        {
            if (mSureBtnCallBack != null)
                mSureBtnCallBack();
        }

        /// <summary>
        /// Sends by ItemType; types not listed send nothing. The sure callback runs after the send
        /// in every case.
        /// </summary>
        bool OnClickSureBuy(GameObject obj, PointerEventData data)
        {
            switch (mParm.ItemType)
            {
                case ItemType.MALL:
                    SendBuyItemCmd();
                    break;
                case ItemType.RUNESLOT:
                    SendBuyRuneSlot();
                    break;
                case ItemType.RUNEPAGE:
                    SendBuyRunePage();
                    break;
                case ItemType.DRAWBUY:
                    SendDrawBuyReq();
                    break;
                default:
                    break;
            }
            DisSureCallback();
            return true;
        }

        /// <summary>
        /// Runs the sure callback, closes, then tries to open mall item 111.
        /// </summary>
        bool OpenStoreView(GameObject obj, PointerEventData data)
        {
            DisSureCallback();
            ClosePanel();
            BuyGlodOrDiamend(111);
            return true;
        }

        /// <summary>
        /// Opens the item purchase panel only when the mall row exists, its active field is 1, and
        /// IsMallDataInLimiteTime returns false; otherwise it does nothing.
        /// </summary>
        void BuyGlodOrDiamend(int ItemId)
        {
            var UIGlobal = UIGlobalFunction.Instance;
            var Data = UIGlobal.GetMallItemById(ItemId);
            if (Data != null && Data.active == 1 && !UIGlobal.IsMallDataInLimiteTime(Data, false))
            {
                PanelEvents.notifier.DispatchCmd("PANEL_BUY_ITEM_OPEN", ItemId);
            }
        }

        /// <summary>
        /// Hides every panel in the canvas before asking for the recharge panel.
        /// </summary>
        bool OpenRechargeView(GameObject obj, PointerEventData data)
        {
            DisSureCallback();
            ClosePanel();
            UIPanelManager.HideAllPanelInCanvas(false);
            PanelEvents.notifier.DispatchCmd("PANEL_RECHARGE_OPEN", null);
            return true;
        }
        /// <summary>
        /// Closes first, then runs the close callback taken from the parameter.
        /// </summary>
        bool OnClickCancelBtn(GameObject obj, PointerEventData data)
        {
            ClosePanel();
            if(mCloseCallBack!=null)
            {
                mCloseCallBack();
            }
            return true;
        }

        #region Dispose
        /// <summary>
        /// The flag makes Dispose run once; later calls return at once.
        /// </summary>
        bool mDisposed = false;
        public override void Dispose()
        {
            if (mDisposed)
            { return;}
            mDisposed = true;
            base.Dispose();
            UGUIClickHandler.Get(mBtnCancel).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnSure).RemoveAllHandler(true);
            mBtnCancel = DisposeExt.TryDispose<GameObject>(mBtnCancel);
            mBtnSure = DisposeExt.TryDispose<GameObject>(mBtnSure);
            mPopTittle = DisposeExt.TryDispose<Text>(mPopTittle);
            mPopDesc = DisposeExt.TryDispose<Text>(mPopDesc);
            mCloseCallBack = DisposeExt.TryDispose<Action>(mCloseCallBack);
            mSureBtnCallBack = DisposeExt.TryDispose<Action>(mSureBtnCallBack);
            mParm = null;
            mallData = null;
            runeSlotData = null;
        }
        #endregion
    }

    /// <summary>
    /// Instances are pooled: Get takes one from s_Pool, and Release puts it back, which the panel
    /// does in OnDestroy.
    /// </summary>
    public class BuyItemTipsParm
    {
        public int BuyType;
        public int MallId;
        public int ItemId;
        public int BuyNum;
        public int Price;
        public int GroupId;
        public PanelBuyItemTipsView.ItemType ItemType;
        public System.Action CloseCallBack;

        #region pool
        public static XPool<BuyItemTipsParm> s_Pool = new XPool<BuyItemTipsParm>();

        public BuyItemTipsParm()
        {

        }

        public void Release()
        {
            s_Pool.Put(this);
        }

        public static BuyItemTipsParm Get()
        {
            return s_Pool.Get();
        }
        #endregion
    }
}
