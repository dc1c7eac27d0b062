/*
 * Lists four battle-pass purchase options. Init finds the close button and tips text, wraps
 * ContentRoot/Item1 to Item4 in BuyItem objects and hooks their clicks. OnShow fills each slot
 * from the current battle-pass config's recharge ids, with prices resolved through PurchaseLogic.
 * The first two slots are masked according to the pay info. Clicking an unmasked slot resolves its
 * recharge and item rows. A plain item starts a store purchase at once, while a package
 * (features_type 9) opens PaneBattleCardBuyList with six parameters and leaves this panel open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TBL;
using System;
using Random = UnityEngine.Random;
using proto;
using UnityEngine.SceneManagement;
using DG.Tweening;
using X_BattlePass = TBL.X_BattlePass;
using X_Item = TBL.X_Item;
using X_Package = TBL.X_Package;
using X_Recharge = TBL.X_Recharge;

namespace DRALEBEX
{
    public class PanelBattleCardBuyView : BasePanel
    {
        private GameObject mBtnClose;
        private BuyItem[] mItems;

        private Text mTips;

        public PanelBattleCardBuyView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BATTLECARDBUY_PATH);
        }

        public override void Init()
        {
            InitComponent();
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnClose).onPointerClick += OnClickClose;
        }

        public override void OnBack()
        {

        }

        public override void OnDestroy()
        {

        }

        public override void OnHide()
        {

        }

        public override void OnShow()
        {
            InitInfo();
        }

        public override void Update()
        {

        }

        public override void Dispose()
        {
            base.Dispose();
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler(true);
            mBtnClose = null;
            mItems = null;
            mTips = null;
        }

        void InitItems()
        {
            // Slot i - 1 wraps child Item{i}, so array order follows the child names.
            mItems = new BuyItem[4];
            string prefix = "ContentRoot/Item{0}";
            for (int i = 1; i <= 4; i++)
            {
                GameObject gameobj = FindChildObj(string.Format(prefix, i));
                mItems[i - 1] = new BuyItem(gameobj, i);
                // Clearing the handlers first keeps a repeated InitItems from adding a second
                // OnClickItem to the same object.
                UGUIClickHandler.Get(gameobj).RemoveAllHandler(true);
                UGUIClickHandler.Get(gameobj).onPointerClick += OnClickItem;
            }
        }

        bool OnClickClose(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            UIPanelManager.HidePanelByNameFromStack("PanelBattleCardBuy", true);
            return true;
        }

        /// <summary>
        /// Matches the clicked object by reference against the four slots. Every path returns true,
        /// including unmatched, masked and missing-config clicks.
        /// </summary>
        bool OnClickItem(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            BuyItem item = null;
            for (int i = 0; i < mItems.Length; i++)
            {
                if (mItems[i].GameObj == target)
                {
                    item = mItems[i];
                    break;
                }
            }
            if (item == null)
            {
                return true;
            }
            if (item.IsLock())
            {
                return true;
            }

            X_Recharge.Data.Values recharge = null;
            // PriceId is the recharge id stored by SetInfo; it stays 0 if InitInfo has not run.
            X_Recharge.Data.map.TryGetValue(item.PriceId, out recharge);
            if (recharge == null)
            {
                Debugger.LogError("X_Recharge 找不到id : " + item.PriceId);
                return true;
            }

            X_Item.Data.Values itemTable = null;
            // recharge.param serves as the item id here and, for packages, as the package id
            // below.
            X_Item.Data.map.TryGetValue(recharge.param, out itemTable);
            if (itemTable == null)
            {
                Debugger.LogError("X_Item 找不到id : " + recharge.param);
                return true;
            }

            if (itemTable.features_type != 9)
            {
                RechargeListItemDesc data = new RechargeListItemDesc();
                data.RechargeItemID = PurchaseLogic.Current.GetProductID(recharge);
                data.RechargeItemPrice = recharge.money;
                data.MoneyType = recharge.money_type;
                E_PurchaseEvent.sNotifier.DispatchCmd("Buy", data);
                // Only this branch closes the panel; the package branch relies on the list panel's
                // buy button to close it.
                UIPanelManager.HidePanelByNameFromStack("PanelBattleCardBuy", true);
            }
            else
            {
                X_Package.Data.Values packgeInfo = null;
                X_Package.Data.map.TryGetValue(recharge.param, out packgeInfo);
                if (packgeInfo == null)
                {
                    Debugger.LogError("X_Package 找不到id : " + recharge.param);
                    return true;
                }
                string price = item.TxtPrice.text;
                string name = itemTable.name.GetStringById();
                string des = itemTable.description.GetStringById();
                // The order must match PaneBattleCardBuyList.InitInfo: price, name, description,
                // package, recharge, battle pass. A null battle-pass config makes the list panel's
                // buy use the store purchase path.
                UIPanelManager.ShowPanel("PaneBattleCardBuyList", new object[] { price, name, des, packgeInfo, recharge, null });
            }
            return true;
        }

        void InitComponent()
        {
            mBtnClose = FindChildObj("BgRoot/Bg");
            mTips = GetChildUIScript<Text>("BgRoot/root/TxtTips");
            InitItems();
            mTips.SetTextById(300001);
        }

        void InitInfo()
        {
            X_BattlePass.Data.Values cfg = BattleCardModel.Instance.GetCurBattlePass();
            int payinfo = BattleCardModel.Instance.GetCardPayInfo();
            // Pay info 1 or 2 masks the first two slots, which also blocks their clicks. Slots 3
            // and 4 never get ShowMask here and keep their prefab mask state.
            bool showMask = payinfo == 1 || payinfo == 2;
            int normalId = cfg.NormalCard_RechargeID;
            int superId = cfg.SuperCard_RechargeID;
            int pId = cfg.SeasonPass_RechargeID;
            int digitalId = cfg.digital_RechargeID;
            string price1 = GetProductPrice(normalId);
            string price2 = GetProductPrice(superId);
            string price3 = GetProductPrice(pId);
            string digitalPrice = GetProductPrice(digitalId);
            // Slot order is normal card, super card, season pass, digital, each with its own title
            // and tip string ids.
            mItems[0].SetInfo(normalId, 250110.GetStringById(), price1, 250112.GetStringById());
            mItems[0].ShowMask(showMask);
            mItems[1].SetInfo(superId, 250111.GetStringById(), price2, 250113.GetStringById());
            mItems[1].ShowMask(showMask);
            mItems[2].SetInfo(pId, 250143.GetStringById(), price3, 250147.GetStringById());
            mItems[3].SetInfo(digitalId, 250144.GetStringById(), digitalPrice, 250148.GetStringById());
        }

        /// <summary>
        /// Returns an empty string when the recharge id is missing from the table. Otherwise it
        /// returns the price PurchaseLogic reports for that recharge row's product id.
        /// </summary>
        private string GetProductPrice(int pCfgId)
        {
            X_Recharge.Data.Values cfg = null;
            X_Recharge.Data.map.TryGetValue(pCfgId, out cfg);
            if (cfg == null)
            {
                return string.Empty;
            }
            string productId = PurchaseLogic.Current.GetProductID(cfg);
            string price = PurchaseLogic.Current.GetProductPrice(productId);
            return price;
        }
    }

    /// <summary>
    /// Widgets and the recharge id for one purchase slot. A slot counts as locked while its mask
    /// object is active.
    /// </summary>
    class BuyItem
    {
        public GameObject GameObj;
        public GameObject ObjMask;
        public Text TxtTips;
        public Text TxtPrice;
        /// <summary>
        /// Optional second price text; when present, ShowMask swaps which of the two price texts is
        /// visible.
        /// </summary>
        public Text TxtPrice2;
        public Text TxtTitle;
        public int PriceId;
        public int Index;
        public BuyItem(GameObject pObj, int pIndex)
        {
            GameObj = pObj;
            Index = pIndex;
            ObjMask = GameObj.FindChildObj("ImgMask");
            TxtTips = GameObj.GetChildUIScript<Text>("TxtTips");
            TxtPrice = GameObj.GetChildUIScript<Text>("TxtPrice");
            TxtPrice2 = GameObj.GetChildUIScript<Text>("TxtPrice2");
            TxtTitle = GameObj.GetChildUIScript<Text>("TxtName");
        }

        public void SetInfo(int pId, string pTitle, string pPrice, string pTips)
        {
            TxtTips.text = pTips;
            TxtPrice.text = pPrice;
            TxtTitle.text = pTitle;
            PriceId = pId;
            if (TxtPrice2 != null)
            {
                TxtPrice2.text = pPrice;
            }
        }

        /// <summary>
        /// Null checks let slots without a mask or second price text accept the call. Showing the
        /// mask hides TxtPrice and shows TxtPrice2, and hiding it does the reverse.
        /// </summary>
        public void ShowMask(bool pShow)
        {
            if (null != ObjMask)
            {
                ObjMask.SetActive2(pShow);
            }

            if (null != TxtPrice2)
            {
                TxtPrice.gameObject.SetActive2(!pShow);
                TxtPrice2.gameObject.SetActive2(pShow);
            }
        }

        /// <summary>
        /// Uses activeSelf, so a mask switched on counts as locked even if a parent object is
        /// inactive.
        /// </summary>
        public bool IsLock()
        {
            return ObjMask != null && ObjMask.activeSelf;
        }
    }
}
