/*
 * Shows a confirmation pop-up for buying one card from the mall, offering two prices in two
 * currencies taken from the card's mall entry. OnShow reads the card id from the first show
 * parameter. UpdatePurchaseCardInfo then looks up the card and mall entries, loads the currency
 * and card icons, shows both prices and the formatted description, and stores the mall id, prices
 * and currency ids. Each buy button checks the player's balance in its own currency. It then
 * either sends a mall purchase request with consume index 0 or 1 and hides the panel, or shows a
 * not-enough-money tip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


using proto;

namespace DRALEBEX { 
    public class PanelPurchaseCardView : BasePanelAdapter
    {
        public PanelPurchaseCardView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_PURCHASECARD_PATH);
        }

        /// <summary>
        /// Caches widgets by path and then calls InitText, which needs those lookups done before it
        /// can set the labels.
        /// </summary>
        public override void Init()
        {
            mBtnCancle = FindChildObj("BtnCancel");
            mBtnPurchase = FindChildObj("BtnSure");

            mPurChaseCardIcon = this.GetChildUIScript<Image>("Icon/Attributes");
            mPurChasePriceImg = this.GetChildUIScript<Image>("PriceImg");
            mPurChasePriceText = this.GetChildUIScript<Text>("PriceText");
            mPurChaseCardName = this.GetChildUIScript<Text>("CardInfo/CardName");
            mPurChaseCardText = this.GetChildUIScript<Text>("CardInfo/CardDesc/CardDesc");

            mPurChaseCardTittle = this.GetChildUIScript<Text>("PopTittle");

            mBtnSureCrystal = FindChildObj("BtnSureCrystal");
            mCrystalImg = this.GetChildUIScript<Image>("CrystalImg");
            mCrystalPrice = this.GetChildUIScript<Text>("CrystalPrice");
            InitText();
        }

        private void InitText()
        {
            mPurChaseCardTittle.SetTextById(30456);
            mBtnPurchase.GetChildUIScript<Text>("Text").SetTextById(30455);
            mBtnCancle.GetChildUIScript<Text>("Text").SetTextById(57);
            mBtnSureCrystal.GetChildUIScript<Text>("Text").SetTextById(30455);
            mBtnCancle.GetChildUIScript<Text>("Text").SetTextById(57);

        }
        /// <summary>
        /// Cancel closes the panel, the sure button buys with the first currency and the crystal
        /// button with the second.
        /// </summary>
        public override void InitEvent()
        {
            //add event
            UGUIClickHandler.Get(mBtnCancle).onPointerClick += OnClickPurChaseCancel;
            UGUIClickHandler.Get(mBtnPurchase).onPointerClick += OnClickPurChase;
            UGUIClickHandler.Get(mBtnSureCrystal).onPointerClick += OnClickPriceCrystal;

        }
        public override void OnBack()
        {

        }

        public override void OnDestroy()
        {
            // Removes the cancel and buy handlers and drops the widget references without
            // disposing them.
            UGUIClickHandler.Get(mBtnCancle).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnPurchase).RemoveAllHandler();

            this.mPurchasePop = null;
            this.mBtnPurchase = null;
            this.mBtnCancle = null;
            this.mPurChaseCardIcon = null;
            this.mPurChasePriceImg = null;
            this.mPurChasePriceText = null;
            this.mPurChaseCardName = null;
            this.mPurChaseCardText = null;
            this.mPurChaseCardTittle = null;
        }

        public override void OnHide()
        {
            UIPanelManager.HidePanelByTypeFromStack(this);

        }

        public override void OnShow()
        {
            // The first parameter must be a boxed int; the cast throws if the parameter array is
            // missing or holds another type.
            CurCardId = (int)m_params[0];

            this.UpdatePurchaseCardInfo();
        }

        public override void Update()
        {
            return;
        }

        private void UpdatePurchaseCardInfo()
        {

            // Each missing lookup below returns early. The later widgets and the stored mall id,
            // prices and currency types then keep the values from the previous show, while
            // CurCardId is already updated.
            if (!TBL.X_Card.Data.map.ContainsKey(CurCardId)) return;
            TBL.X_Card.Data.Values card = TBL.X_Card.Data.map[CurCardId];
            dataconfig.x_mall_conf mall = UIGlobalFunction.Instance.GetMallInfoByItemId(card.id);

            if (mall == null) return;

            // initialbuy_type and initialbuy_cnt are read at index 0 for the first currency and at
            // index 1 for the second, so both need at least two entries. Each currency's item id
            // doubles as its icon id.
            TBL.X_Item.Data.Values type = UIGlobalFunction.Instance.GetItemInfoById(mall.initialbuy_type[0]);
            if (type == null) return;
            mIconLoader.AddLoadIcon(mPurChasePriceImg, type.id);

            TBL.X_Item.Data.Values type1 = UIGlobalFunction.Instance.GetItemInfoById(mall.initialbuy_type[1]);
            if (type1 == null) return;
            mIconLoader.AddLoadIcon(mCrystalImg, type1.id);
            int playerRune = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.rune_chip;
            int price = mall.initialbuy_cnt[0];
            string priceStr;
            if (price > playerRune)
            {
                priceStr = price + string.Empty;
            }
            else
            {
                priceStr = price + string.Empty;
            }
            mPurChasePriceText.SetText(priceStr);

            // OnClickPurChase reads these three values.
            CurMallId = mall.id;
            CurPrice = mall.initialbuy_cnt[0];
            CurBuyType = mall.initialbuy_type[0];

            int crystalRune = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.coupon;
            int priceCrystal = mall.initialbuy_cnt[1];
            string priceStr1;
            if (priceCrystal > crystalRune)
            {
                priceStr1 = priceCrystal + string.Empty;
            }
            else
            {
                priceStr1 = priceCrystal + string.Empty;
            }
            mCrystalPrice.SetText(priceStr1);
            // OnClickPriceCrystal reads these two values.
            crystalPrice = mall.initialbuy_cnt[1];
            crystalType = mall.initialbuy_type[1];

            mIconLoader.AddLoadIcon(mPurChaseCardIcon, card.id);

            string cardText = GetCardDescBuyCardId(card);
            int length = cardText.Length;
            // Font size shrinks with description length: under 70 characters gives 30, 70 to 89
            // gives 27, and 90 or more gives 25. The length comes from GetCardDescBuyCardId, while
            // SetCardDescriptionNote writes the text actually shown.
            int size = 25;
            if (length < 70)
            {
                size = 30;
            }
            else if (length < 90)
            {
                size = 27;
            }
            mPurChaseCardText.fontSize = size;
            UIGlobalFunction.Instance.SetCardDescriptionNote(card, mPurChaseCardText);


            mPurChaseCardName.SetTextById(UIGlobalFunction.Instance.GetCardTitleByItem(card.id));

        }
        /// <summary>
        /// Takes the text of the card's title string id as a format string and fills its four
        /// placeholders with the first four card effects, each fetched with argument 1. Each effect
        /// is scaled up and back down by 100 and then rounded to a whole number, so 12.6 becomes
        /// 13. card_effect_id needs at least four entries.
        /// </summary>
        private string GetCardDescBuyCardId(TBL.X_Card.Data.Values card)
        {
            string desc = UIGlobalFunction.Instance.GetCardTitleByItem(card.id).GetStringById();

            LFixed gaincoinRate = CardUtil.GetCardEffect(card.card_effect_id[0], 1);
            gaincoinRate *= 100;
            gaincoinRate = Fix.ToFix(Mathf.Round((float)(gaincoinRate / 100)));
            LFixed decreaseLimit = CardUtil.GetCardEffect(card.card_effect_id[1], 1);

            decreaseLimit *= 100;
            decreaseLimit = Fix.ToFix(Mathf.Round((float)(decreaseLimit / 100)));

            LFixed increGoldRate = CardUtil.GetCardEffect(card.card_effect_id[2], 1);


            increGoldRate *= 100;
            increGoldRate = Fix.ToFix(Mathf.Round((float)(increGoldRate / 100)));
            LFixed increaseRateRecoveryHP = CardUtil.GetCardEffect(card.card_effect_id[3], 1);

            increaseRateRecoveryHP *= 100;
            increaseRateRecoveryHP = Fix.ToFix(Mathf.Round((float)(increaseRateRecoveryHP / 100)));
            desc = string.Format(desc, (float)gaincoinRate, (float)decreaseLimit, (float)increGoldRate, (float)increaseRateRecoveryHP);
            return desc;
        }

        /// <summary>
        /// Buys with the first currency. If the CurBuyType balance covers CurPrice, it sends a
        /// one-item request with consume index 0 and the stored ids, hides the panel and returns
        /// true. Otherwise it shows a tip naming that currency, returns false and the panel stays
        /// open.
        /// </summary>
        private bool OnClickPurChase(GameObject obj, PointerEventData data)
        {
            //花费的钱
            int playerMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(CurBuyType);
            if (playerMoney >= CurPrice)
            {
                MallBuyReq req = new MallBuyReq();
                req.consume_index = 0;
                req.mall_conf_id = (uint)this.CurMallId;
                req.item_count = 1;
                req.consume_item_count = CurPrice;
                req.consume_item_id = (uint)this.CurBuyType;
                req.item_id = (uint)this.CurCardId;
                NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.MALL_BUY_REQ, E_NetZoneCmd.MALL_BUY_RSP, req);
                UIPanelManager.HidePanelByType(this);
                return true;
            }
            UIPanelManager.ShowTipsWithText(string.Format(30313.GetStringById(),
                UIGlobalFunction.Instance.GetMoneyNameById(CurBuyType)));

            return false;
        }

        /// <summary>
        /// 晶石购买
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OnClickPriceCrystal(GameObject obj, PointerEventData data)
        {
            //花费的钱
            int playerMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(crystalType);
            // Same flow as OnClickPurChase, using crystalType, crystalPrice and consume index 1.
            if (playerMoney >= crystalPrice)
            {
                MallBuyReq req = new MallBuyReq();
                req.consume_index = 1;
                req.mall_conf_id = (uint)this.CurMallId;
                req.item_count = 1;
                req.consume_item_count = crystalPrice;
                req.consume_item_id = (uint)this.crystalType;
                req.item_id = (uint)this.CurCardId;
                NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.MALL_BUY_REQ, E_NetZoneCmd.MALL_BUY_RSP, req);
                UIPanelManager.HidePanelByType(this);
                return true;
            }
            UIPanelManager.ShowTipsWithText(string.Format(30313.GetStringById(),
                UIGlobalFunction.Instance.GetMoneyNameById(crystalType)));
            return false;
        }

        private bool OnClickPurChaseCancel(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByType(this);
            return true;
        }

        GameObject mPurchasePop;
        GameObject mBtnPurchase;
        GameObject mBtnCancle;
        Image mPurChaseCardIcon;
        Image mPurChasePriceImg;
        Text mPurChasePriceText;
        Text mPurChaseCardName;
        Text mPurChaseCardText;
        Text mPurChaseCardTittle;
        private GameObject mBtnSureCrystal;
        private Image mCrystalImg;
        private Text mCrystalPrice;
        private int CurPrice; //价格
        private int CurBuyType; //买的晶石还是金币
        private int CurCardId; //卡牌Id
        private int CurMallId; //mall表中 Id
        private int crystalPrice;
        private int crystalType;
        bool mIsDisposed;

        public override void Dispose()
        {
            // The flag turns a second call into a no-op. After base.Dispose, the cancel and buy
            // handlers are removed and each widget field takes the value TryDispose returns.
            if (this.mIsDisposed)
            {
                return;
            }
            else
            {
                this.mIsDisposed = true;
            }
            base.Dispose();

            UGUIClickHandler.Get(mBtnCancle).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnPurchase).RemoveAllHandler();

            this.mPurchasePop = this.mPurchasePop.TryDispose();
            this.mBtnPurchase = this.mBtnPurchase.TryDispose();
            this.mBtnCancle = this.mBtnCancle.TryDispose();
            this.mPurChaseCardIcon = this.mPurChaseCardIcon.TryDispose();
            this.mPurChasePriceImg = this.mPurChasePriceImg.TryDispose();
            this.mPurChasePriceText = this.mPurChasePriceText.TryDispose();
            this.mPurChaseCardName = this.mPurChaseCardName.TryDispose();
            this.mPurChaseCardText = this.mPurChaseCardText.TryDispose();
            this.mPurChaseCardTittle = this.mPurChaseCardTittle.TryDispose();

        }
    }
}
