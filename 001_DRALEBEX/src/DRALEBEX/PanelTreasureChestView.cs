/*
 * Panel for opening three kinds of treasure chest: silver and gold chests paid with keys, and a
 * crystal chest paid with coupons, discounted before the day's first purchase. OnShow refreshes
 * key progress, badges and button states, then the crystal price. That price field is later read
 * by the crystal confirmation tip and by BuyItem. The silver and gold buttons carry the UseBox
 * handler only while a chest is affordable, which SetBtnState tracks. A purchase is sent as a
 * MallBuyReq, unless more than one key chest is affordable, in which case the buy-item panel opens
 * instead.
 */
using UnityEngine;
using System;
using dataconfig;
using TBL;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using X_Item = TBL.X_Item;

namespace DRALEBEX
{
    public class PanelTreasureChestView : BasePanel
    {
        public PanelTreasureChestView()
        {
            PanelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_TREASURE_CHEST);

            var info = new AffiliatedPanelParam();
            info.ModelId = (int)EModelID.TOPVIEW;
            info.PanelName = nameof(PanelTopView);
            // Attaches a top view panel that names this panel as its parent.
            var param = UIPanelManager.GetTopViewParam(9615, 62, 0, 0, null);
            param.parentPanel = this;
            param.localUISibling = Int32.MaxValue;
            info.Params = param;
            AddAffiliatedPanel(info);
        }

        public override int GetPanelID()
        {
            return (int)EPanelType.TREASURE_CHEST;
        }

        private GameObject box1Icon, box2Icon, box3Icon;
        private Text box1Desc, box2Desc, box3Desc;
        private GameObject mBtnHelp;

        private BtnStateController box1BtnCtrl, box2BtnCtrl, box3BtnCtrl;
        private Button box1Btn, box2Btn;
        private Text box1Text, box2Text;
        private GameObject box1Red, box2Red;
        private Slider Box1Slider, Box2Slider;
        private Text Box1Progress, Box2Progress, Box3Progress;

        private GameObject initPriceObj;

        private Text initPriceText;
        private Text offPriceText;
        private Text DiscountText;
        private Text DiscountTipText;

        private PanelTipsWithBtn panelTips;

        /// <summary>
        /// Coupon cost of the crystal chest as last set by RefreshReelChest. Before the day's first
        /// purchase it is the discounted cost, and after it the full cost. AddCrystalTip and
        /// BuyItem both read it.
        /// </summary>
        private int price = 0;

        private dataconfig.x_mall_conf crystalMallData;

        private bool isInit = false;

        /// <summary>
        /// Makes sure the extra guided chest is added to the silver count only once per Init.
        /// </summary>
        private bool isBuyGuideFinish;

        public override void Init()
        {
            box1Icon = FindChildObj("ViewContainer/Box1/Icon");
            box2Icon = FindChildObj("ViewContainer/Box2/Icon");
            box3Icon = FindChildObj("ViewContainer/Box3/Icon");
            box1BtnCtrl = GetChildUIScript<BtnStateController>("ViewContainer/Box1/Button");
            box1Btn = GetChildUIScript<Button>("ViewContainer/Box1/Button");
            // Both key-chest buttons start disabled because SetBtnState reads enabled as meaning
            // UseBox is subscribed. Starting enabled with chests available would leave a clickable
            // button with no handler.
            box1Btn.enabled = false;
            box2BtnCtrl = GetChildUIScript<BtnStateController>("ViewContainer/Box2/Button");
            box2Btn = GetChildUIScript<Button>("ViewContainer/Box2/Button");
            box2Btn.enabled = false;
            box3BtnCtrl = GetChildUIScript<BtnStateController>("ViewContainer/Box3/Button");

            var btn1Desc = GetChildUIScript<Text>("ViewContainer/Box1/Button/Text");
            var btn2Desc = GetChildUIScript<Text>("ViewContainer/Box2/Button/Text");
            var btn3Desc = GetChildUIScript<Text>("ViewContainer/Box3/Button/Text");
            btn1Desc.SetTextById(9619);
            btn2Desc.SetTextById(9619);
            btn3Desc.SetTextById(9619);

            box1Red = FindChildObj("ViewContainer/Box1/Button/Red");
            box2Red = FindChildObj("ViewContainer/Box2/Button/Red");
            box1Text = box1Red.GetChildUIScript<Text>("Num");
            box2Text = box2Red.GetChildUIScript<Text>("Num");

            var silverBox = FindChildObj("ViewContainer/Box1");
            Box1Slider = silverBox.GetChildUIScript<Slider>("Info/Progress");
            Box1Progress = silverBox.GetChildUIScript<Text>("Info/ProgressNum");
            box1Desc = silverBox.GetChildUIScript<Text>("Info/Text");

            var goldBox = FindChildObj("ViewContainer/Box2");
            Box2Slider = goldBox.GetChildUIScript<Slider>("Info/Progress");
            Box2Progress = goldBox.GetChildUIScript<Text>("Info/ProgressNum");
            box2Desc = goldBox.GetChildUIScript<Text>("Info/Text");

            var crystalBox = FindChildObj("ViewContainer/Box3");
            Box3Progress = crystalBox.GetChildUIScript<Text>("Info/ProgressNum");
            box3Desc = GetChildUIScript<Text>("ViewContainer/Box3/Info/Text");
            box3Desc.SetTextById(9618);
            initPriceObj = FindChildObj("ViewContainer/Box3/Info/InitPrice");
            initPriceText = crystalBox.GetChildUIScript<Text>("Info/InitPrice");
            offPriceText = crystalBox.GetChildUIScript<Text>("Info/InitPrice/Text");
            DiscountText = crystalBox.GetChildUIScript<Text>("Info/DiscountText");
            DiscountTipText = crystalBox.GetChildUIScript<Text>("Info/InitPrice/DiscountTips/Text");
            DiscountText.SetTextById(9620);

            mBtnHelp = FindChildObj("ViewContainer/BtnHelp");

            isInit = true;

            isBuyGuideFinish = false;
        }

        //刷新异兽宝箱相关信息
        public void RefreshReelChest()
        {
            if (crystalMallData == null)
            {
                // Fetched lazily, then cached for the panel's lifetime; AddCrystalTip does the
                // same.
                crystalMallData = UIGlobalFunction.Instance.GetMallInfoByItemId(TreasureChestModel.Instance.CrystalBoxID);
            }
            price = crystalMallData.initialbuy_cnt[0];
            // Before the first crystal purchase of the day, the full price is shown next to the
            // discounted one and price switches to the discounted cost. Example: a full cost of
            // 100 and a discounted cost of 70 give realDiscount 0.7, shown as a discount of 30.
            if (SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.mall_info.daily_buy_crystal_box_times == 0)
            {
                initPriceObj.SetActive2(true);
                Box3Progress.gameObject.SetActive2(false);
                initPriceText.SetText(price);
                price = crystalMallData.discountbuy_cnt[0];
                offPriceText.SetText(price);
                var realDiscount = (float)crystalMallData.discountbuy_cnt[0] / (float)crystalMallData.initialbuy_cnt[0];
                var showDiscount = 100 - Mathf.FloorToInt(realDiscount * 100);
                DiscountTipText.SetText(string.Format(30326.GetStringById(), showDiscount.ToString()));
            }
            else
            {
                initPriceObj.SetActive2(false);
                Box3Progress.gameObject.SetActive2(true);
                // After a purchase today, price keeps the full cost read from initialbuy_cnt.
                Box3Progress.SetText(price);
            }
        }

        public override void InitEvent()
        {
            X_Item.Data.Values tbl;
            // Tips are registered only for chests found in the item table. Their name and
            // description are text ids handed to the tip.
            if (X_Item.Data.map.TryGetValue(TreasureChestModel.Instance.SliverBoxID, out tbl))
            {
                AddBoxTipEvent(box1Icon, tbl.name, tbl.description);
            }
            if (X_Item.Data.map.TryGetValue(TreasureChestModel.Instance.GoldBoxID, out tbl))
            {
                AddBoxTipEvent(box2Icon, tbl.name, tbl.description);
            }
            if (X_Item.Data.map.TryGetValue(TreasureChestModel.Instance.CrystalBoxID, out tbl))
            {
                AddBoxTipEvent(box3Icon, tbl.name, tbl.description);
            }

            UGUIClickHandler.Get(mBtnHelp).onPointerClick += ShowHelpView;
            // The crystal button always opens the confirmation tip. Only the key-chest buttons are
            // switched by SetBtnState.
            UGUIClickHandler.Get(box3BtnCtrl.gameObject).onPointerClick += AddCrystalTip;
        }

        //刷新宝箱界面红点和按钮状态
        public void RefreshRedState()
        {
            // Fallback key cost when the silver chest has no mall entry. If the gold chest has no
            // entry either, it keeps the silver value.
            var maxNum = 100;
            var keyNum = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.silver_key;
            var mallData = UIGlobalFunction.Instance.GetMallInfoByItemId(TreasureChestModel.Instance.SliverBoxID);
            if (mallData != null)
            {
                maxNum = mallData.initialbuy_cnt[0];
            }
            box1Desc.SetText(string.Format(9608.GetStringById(), maxNum));
            // Example: 250 keys at 100 per chest give 2 chests with 50 keys left over, so the bar
            // shows 0.5 and the text "50/100". Badge counts above 9 show "9+".
            var leftoverKeys = keyNum % maxNum;
            var chestNum = keyNum / maxNum;
            // During a guide, one extra silver chest is counted the first time, so the button is
            // enabled for the guided opening. isBuyGuideFinish stops it being added again until
            // Init runs.
            if (SimpleSingleton<GuideManager>.Instance.IsDoingGuide() && !isBuyGuideFinish)
            {
                chestNum ++;
                isBuyGuideFinish = true;
            }
            Box1Slider.value = (float)leftoverKeys / maxNum;
            Box1Progress.SetText(leftoverKeys + "/" + maxNum);
            box1Red.SetActive2(chestNum > 0);
            box1Text.SetText(chestNum > 9 ? "9+" : chestNum.ToString());
            // A button with no chest to open switches to the third visual state.
            var box1State = chestNum > 0 ? BtnStateController.E_BtnState.NORMAL : BtnStateController.E_BtnState.THIRD_STATE;
            box1BtnCtrl.SetState(box1State);

            SetBtnState(box1Btn, chestNum);

            keyNum = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.gold_key;
            mallData = UIGlobalFunction.Instance.GetMallInfoByItemId(TreasureChestModel.Instance.GoldBoxID);
            if (mallData != null)
            {
                maxNum = mallData.initialbuy_cnt[0];
            }
            box2Desc.SetText(string.Format(9610.GetStringById(), maxNum));
            leftoverKeys = keyNum % maxNum;
            chestNum = keyNum / maxNum;
            Box2Slider.value = (float)leftoverKeys / maxNum;
            Box2Progress.SetText(leftoverKeys + "/" + maxNum);
            box2Red.SetActive2(chestNum > 0);
            box2Text.SetText(chestNum > 9 ? "9+" : chestNum.ToString());
            var box2State = chestNum > 0 ? BtnStateController.E_BtnState.NORMAL : BtnStateController.E_BtnState.THIRD_STATE;
            box2BtnCtrl.SetState(box2State);

            SetBtnState(box2Btn, chestNum);
        }

        private int GetChestNumByItemId(int chestId, int keyId)
        {
            var conf = UIGlobalFunction.Instance.GetMallInfoByItemId(chestId);
            int keyNum = 0;
            switch (keyId)
            {
                case (int)proto.ESpecialItemID.ITEM_ID_SILVER_KEY:
                    keyNum = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.silver_key;
                    break;
                case (int)proto.ESpecialItemID.ITEM_ID_GOLD_KEY:
                    keyNum = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.gold_key;
                    break;
            }
            // A non-positive key cost returns 1, which avoids a division by zero and lets BuyItem
            // buy directly. Key ids other than silver and gold count as zero keys.
            if (conf.initialbuy_cnt[0] <= 0)
            {
                return 1;
            }
            return keyNum / conf.initialbuy_cnt[0];
        }

        /// <summary>
        /// btn.enabled doubles as the record of whether UseBox is subscribed. The handler is
        /// therefore added or removed only when availability changes, and is never attached twice.
        /// Example: a disabled button with 3 chests subscribes and enables, and an enabled button
        /// with 0 unsubscribes and disables.
        /// </summary>
        private void SetBtnState(Button btn, int redCount)
        {
            if (redCount > 0 != btn.enabled)
            {
                if (btn.enabled)
                {
                    UGUIClickHandler.Get(btn.gameObject).onPointerClick -= UseBox;
                }
                else
                {
                    UGUIClickHandler.Get(btn.gameObject).onPointerClick += UseBox;
                }
                btn.enabled = redCount > 0;
            }
        }

        //注册宝箱tips
        void AddBoxTipEvent(GameObject obj, int titleId, int contentId)
        {
            var param = new StateEnum.SmallTipsPanelParam();
            param.obj = obj;
            param.ItemId = 0;
            param.ContentId = contentId;
            param.IconSprite = null;
            param.TitleId = titleId;
            UIGlobalFunction.Instance.RegistShowSamllTipHandler(param);
        }

        //得到所花钻石数量的提示
        bool AddCrystalTip(GameObject obj, PointerEventData data)
        {
            var types = new PanelTipsWithBtn.TipParams();
            if (crystalMallData == null)
            {
                crystalMallData = UIGlobalFunction.Instance.GetMallInfoByItemId(TreasureChestModel.Instance.CrystalBoxID);
            }
            // The message uses price as it stands when the tip opens. The callback reads price
            // again when the player confirms.
            types.NoteContent = string.Format(30346.GetStringById(), price);
            types.ShowCancelBtn = true;
            panelTips = UIPanelManager.ShowTipsWithBtn(types);
            panelTips.BtnCallback = () =>
            {
                var coupnNum = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.coupon;
                // With enough coupons the crystal chest is bought at once. Otherwise the buy-item
                // tips panel for the crystal chest's mall entry is shown.
                if (coupnNum >= price)
                {
                    BuyItem(TreasureChestModel.Instance.CrystalBoxID, (int)proto.ESpecialItemID.ITEM_ID_COUPON);
                }
                else
                {
                    var param = BuyItemTipsParm.Get();
                    param.BuyNum = 1;
                    param.BuyType = (int)proto.ESpecialItemID.ITEM_ID_COUPON;
                    param.MallId = crystalMallData.id;
                    param.ItemId = TreasureChestModel.Instance.CrystalBoxID;
                    param.ItemType = PanelBuyItemTipsView.ItemType.MALL;
                    UIPanelManager.ShowBuyItemTips(param);
                }
            };
            return true;
        }

        //宝箱使用
        bool UseBox(GameObject obj, PointerEventData data)
        {
            // One handler serves both buttons, so the clicked object decides which chest to open.
            // During a guide, the silver button opens the guide silver chest instead.
            if (obj == box1Btn.gameObject)
            {
                if (SimpleSingleton<GuideManager>.Instance.IsDoingGuide())
                {
                    BuyItem(TreasureChestModel.Instance.GuideSilverBoxID, (int)proto.ESpecialItemID.ITEM_ID_SILVER_KEY);
                    return true;
                }
                BuyItem(TreasureChestModel.Instance.SliverBoxID, (int)proto.ESpecialItemID.ITEM_ID_SILVER_KEY);
            }
            else if (obj == box2Btn.gameObject)
            {
                BuyItem(TreasureChestModel.Instance.GoldBoxID, (int)proto.ESpecialItemID.ITEM_ID_GOLD_KEY);
            }
            return true;
        }

        /// <summary>
        /// 购买宝箱
        /// </summary>
        /// <param name="itemId">宝箱的ID</param>
        /// <param name="consumeId">使用钥匙的ID</param>
        private void BuyItem(int itemId, int consumeId, uint count = (uint)1)
        {
            var mallData = UIGlobalFunction.Instance.GetMallInfoByItemId(itemId);
            // For key chests, affording more than one opens the buy-item panel for that mall entry
            // instead of sending a request. Example: 250 silver keys at 100 each give 2 and open
            // the panel, while 150 give 1 and buy directly.
            if (itemId != TreasureChestModel.Instance.CrystalBoxID)
            {
                var chestNum = GetChestNumByItemId(itemId, consumeId);
                if (chestNum > 1)
                {
                    PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_BUY_ITEM_OPEN, mallData.id, PanelBuyItemView.UsageCategory.BUY_ITEM);
                    return;
                }
            }

            var pto = new proto.MallBuyReq();
            pto.item_count = count;
            pto.item_id = (uint)itemId;
            pto.consume_index = 0;
            pto.mall_conf_id = (uint)mallData.id;
            if (itemId == TreasureChestModel.Instance.CrystalBoxID)
            {
                // The crystal chest is charged the current price, which may be the discounted
                // cost. Key chests are charged initialbuy_cnt[0] keys.
                pto.consume_item_count = price;
            }
            else
            {
                pto.consume_item_count = mallData.initialbuy_cnt[0];
            }
            pto.consume_item_id = (uint)consumeId;
            NetworkManager.Instance.SendCmd((uint)E_NetZoneCmd.MALL_BUY_REQ, pto);
        }

        /// <summary>
        /// 打开帮助说明界面
        /// </summary>
        bool ShowHelpView(GameObject obj, PointerEventData data)
        {
            string content = 9617.GetStringById();
            string title = 9098.GetStringById();
            content = UIGlobalFunction.Instance.AddLineBreaks(content);
            UIPanelManager.ShowTipsWithScrollText(content, title);
            return true;
        }

        public override void OnBack() { }

        public override void OnDestroy() { }

        public override void OnHide()
        {
            // Closes the crystal confirmation tip if it is still open when the panel hides.
            if (panelTips != null && panelTips.IsOpen())
            {
                panelTips.HidePanel(true);
            }
        }

        public override void OnShow()
        {
            RefreshRedState();
            RefreshReelChest();
        }

        public override void Update() { }

        public override void Dispose()
        {
            // isInit prevents disposing twice or before Init, since RemoveEvent needs the UI
            // references that Init found.
            if (!isInit)
            {
                return;
            }
            isInit = false;
            base.Dispose();
            // RemoveEvent must run before the references below are cleared, because it looks up
            // handlers on those objects.
            RemoveEvent();
            box1Icon = box1Icon.TryDispose();
            box2Icon = box2Icon.TryDispose();
            box3Icon = box3Icon.TryDispose();
            mBtnHelp = mBtnHelp.TryDispose();
            box1Red = box1Red.TryDispose();
            box2Red = box2Red.TryDispose();
            box1Text = box1Text.TryDispose();
            box2Text = box2Text.TryDispose();
            Box1Slider = Box1Slider.TryDispose();
            Box2Slider = Box2Slider.TryDispose();
            Box1Progress = Box1Progress.TryDispose();
            Box2Progress = Box2Progress.TryDispose();
            Box3Progress = Box3Progress.TryDispose();
            box1Desc = box1Desc.TryDispose();
            box2Desc = box2Desc.TryDispose();
            box3Desc = box3Desc.TryDispose();
            box1Btn = box1Btn.TryDispose();
            box2Btn = box2Btn.TryDispose();
            box1BtnCtrl = box1BtnCtrl.TryDispose();
            box2BtnCtrl = box2BtnCtrl.TryDispose();
            box3BtnCtrl = box3BtnCtrl.TryDispose();
            initPriceObj = initPriceObj.TryDispose();
            initPriceText = initPriceText.TryDispose();
            offPriceText = offPriceText.TryDispose();
            DiscountText = DiscountText.TryDispose();
            DiscountTipText = DiscountTipText.TryDispose();
            crystalMallData = crystalMallData.TryDispose();
            panelTips = panelTips.TryDispose();

        }

        public void RemoveEvent()
        {
            UGUIClickHandler.Get(box1Icon).RemoveAllHandler(true);
            UGUIClickHandler.Get(box2Icon).RemoveAllHandler(true);
            UGUIClickHandler.Get(box3Icon).RemoveAllHandler(true);
            // Passing 0 goes through the same transition logic, so UseBox is unsubscribed only if
            // it was attached.
            SetBtnState(box1Btn, 0);
            SetBtnState(box2Btn, 0);
            UGUIClickHandler.Get(box3BtnCtrl.gameObject).onPointerClick -= AddCrystalTip;
            UGUIClickHandler.Get(mBtnHelp).onPointerClick -= ShowHelpView;
        }
    }
}
