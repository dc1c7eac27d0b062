/*
 * Shows the contents of one gift bag and a buy button for it. On show, InitInfo reads six
 * parameters (price text, name, description, package config, recharge config, battle-pass config)
 * from m_params. It fills the texts and filters the package's id and count arrays into two
 * parallel lists. MultplyItem then builds one entry per kept item through CreateItem. OnClickBuy
 * either dispatches a store purchase when a recharge config was passed, or sends a discounted
 * purchase paid with an in-game item when a battle-pass config was passed. Init must run before
 * OnShow because it finds the widgets and creates the lists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using TBL;
using System;
using Random = UnityEngine.Random;
using proto;
using UnityEngine.SceneManagement;
using DG.Tweening;
using X_BattlePass = TBL.X_BattlePass;
using X_Hero = TBL.X_Hero;
using X_Item = TBL.X_Item;
using X_Package = TBL.X_Package;
using X_Recharge = TBL.X_Recharge;
using X_Skin = TBL.X_Skin;

namespace DRALEBEX
{
    public class PaneBattleCardBuyList : BasePanel
    {
        private Text mTxtTitle;
        private Text mTxtBuy;
        private Text mTxtDec;
        private MultplyItem mItemMult;
        private GameObject mObjClickClose;
        private GameObject mObjClickBuy;

        /// <summary>
        /// Parallel lists: position i in both describes the same package entry, and CreateItem
        /// reads both with the same index.
        /// </summary>
        private List<int> mItemIdList;
        private List<int> mItemNumList;

        /// <summary>
        /// Captured when the panel object is constructed and used for the owned checks in
        /// CreateItem; Dispose clears it.
        /// </summary>
        private DataPlayerInfo mPlayerInfo = DataManager.Instance.PlayerInfo;

        /// <summary>
        /// Icon beside the buy price naming the item spent; shown only when a battle-pass config is
        /// passed.
        /// </summary>
        private Image mSpendImage;

        public PaneBattleCardBuyList()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BATTLECARDBUYLIST_PATH);
        }

        public override void Init()
        {
            mTxtTitle = GetChildUIScript<Text>("Bg/root/ItemTittle");
            mTxtBuy = GetChildUIScript<Text>("Content/BtnBuy/Text");
            mTxtDec = GetChildUIScript<Text>("Content/TextDec");
            mItemMult = GetChildUIScript<MultplyItem>("Content/ItemList/GiftListContains");
            mObjClickClose = FindChildObj("BtnClose");
            mObjClickBuy = FindChildObj("Content/BtnBuy");
            mSpendImage = GetChildUIScript<Image>("Content/BtnBuy/Image");
            // Hidden by default so that a store purchase shows the price text alone.
            mSpendImage.gameObject.SetActive(false);
            mItemIdList = new List<int>();
            mItemNumList = new List<int>();
        }

        /// <summary>
        /// The sprite is set even when hiding, so a later show with the same sprite needs no
        /// reassignment.
        /// </summary>
        public void isShowmSpendImage(bool show, Sprite spr)
        {
            mSpendImage.sprite = spr;
            mSpendImage.gameObject.SetActive(show);
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mObjClickClose).onPointerClick += OnClickClose;
            UGUIClickHandler.Get(mObjClickBuy).onPointerClick += OnClickBuy;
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
            // Removes the handlers added in InitEvent before the widget references are dropped.
            UGUIClickHandler.Get(mObjClickClose).RemoveAllHandler(true);
            UGUIClickHandler.Get(mObjClickBuy).RemoveAllHandler(true);
            mTxtTitle = null;
            mTxtBuy = null;
            mTxtDec = null;
            mItemMult = null;
            mObjClickClose = null;
            mObjClickBuy = null;
            mItemIdList = null;
            mItemNumList = null;
            mPackageCfg = null;
            mPrice = null;
            mName = null;
            mDes = null;
            mRechargeCfg = null;
            mBattlePassCfg = null;
            mPlayerInfo = null;
        }

        private bool OnClickClose(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            UIPanelManager.HidePanelByNameFromStack("PaneBattleCardBuyList", true);
            return true;
        }

        private bool OnClickBuy(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            RechargeListItemDesc data = new RechargeListItemDesc();
            // If both configs are present, both branches run; the purchase-selection panel passes
            // null for the battle-pass config, so only this branch runs when opened from there.
            if (mRechargeCfg != null)
            {
                data.RechargeItemID = PurchaseLogic.Current.GetProductID(mRechargeCfg);
                data.RechargeItemPrice = mRechargeCfg.money;
                data.MoneyType = mRechargeCfg.money_type;
                E_PurchaseEvent.sNotifier.DispatchCmd("Buy", data);
            }
            if (mBattlePassCfg != null)
            {
                BattleCardDiscountPurchaseReq req = new BattleCardDiscountPurchaseReq();
                req.consume_item = new PbItem();
                req.season_id = BattleCardModel.Instance.Seasonid;
                req.consume_item.id = (uint)mBattlePassCfg.compensation_buy_consume_id;
                req.consume_item.count = mBattlePassCfg.compensation_buy_consume_count;
                // When the balance is too low, the buy tips panel opens instead of sending the
                // request. For example, a cost of 300 with a balance of 200 opens tips with BuyNum
                // 300.
                if (DataManager.Instance.PlayerInfo.GetNowMoney(mBattlePassCfg.compensation_buy_consume_id) < req.consume_item.count)
                {
                    BuyItemTipsParm param = BuyItemTipsParm.Get();
                    param.BuyNum = req.consume_item.count;
                    param.BuyType = mBattlePassCfg.compensation_buy_consume_id;
                    param.ItemType = PanelBuyItemTipsView.ItemType.BATTLECARDGIFTBAG;
                    UIPanelManager.ShowBuyItemTips(param);
                }
                else
                {
                    NetworkManager.Instance.SendCmd(131432u, req);
                }
            }
            // Both this panel and the selection panel close on every click, including when the
            // request was not sent because of a low balance.
            UIPanelManager.HidePanelByNameFromStack("PaneBattleCardBuyList", true);
            UIPanelManager.HidePanelByNameFromStack("PanelBattleCardBuy", true);
            return true;
        }

        /// <summary>
        /// Set by InitInfo from m_params and cleared in Dispose.
        /// </summary>
        private string mPrice;
        private string mName;
        private string mDes;
        X_Package.Data.Values mPackageCfg;
        X_Recharge.Data.Values mRechargeCfg;
        X_BattlePass.Data.Values mBattlePassCfg;
        private void InitInfo()
        {
            // With fewer than six parameters nothing is refreshed, so the texts and list from the
            // previous show remain.
            if (m_params == null || m_params.Length < 6)
            {
                return;
            }
            // The casts require these exact types at each index, and null casts through for any
            // slot. Slot 3 must not be null because the loop below dereferences it.
            mPrice = (string)m_params[0];
            mName = (string)m_params[1];
            mDes = (string)m_params[2];
            mPackageCfg = (X_Package.Data.Values)m_params[3];
            mRechargeCfg = (X_Recharge.Data.Values)m_params[4];
            mBattlePassCfg = (X_BattlePass.Data.Values)m_params[5];
            if (mBattlePassCfg != null)
            {
                isShowmSpendImage(true, UIGlobalFunction.Instance.GetIconByItemId(mBattlePassCfg.compensation_buy_consume_id));
            }
            else
            {
                mSpendImage.gameObject.SetActive(false);
            }
            mTxtBuy.text = mPrice;
            mTxtTitle.text = mName;
            mTxtDec.text = mDes;
            mItemIdList.Clear();
            mItemNumList.Clear();

            // Entries with a zero or negative id or count are dropped, and item_num must be at
            // least as long as item_id. For example, ids {101, 0, 205} with counts {1, 5, 2} keep
            // {101, 205} and {1, 2}.
            for (int i = 0; i < mPackageCfg.item_id.Length; i++)
            {
                int id = mPackageCfg.item_id[i];
                int itemNum = mPackageCfg.item_num[i];
                if (id > 0 && itemNum > 0)
                {
                    mItemIdList.Add(id);
                    mItemNumList.Add(itemNum);
                }
            }

            // Passes the kept count and CreateItem as the per-entry callback, with CreateItem
            // receiving each entry's transform and index.
            mItemMult.SetAndExeOnInit(mItemIdList.Count, CreateItem);
        }

        /// <summary>
        /// Resets the entry to the large-image layout with the owned mark hidden, then picks a
        /// layout by features_type: 11 as a skin, 18 as a hero, anything else as a counted item.
        /// Ids missing from X_Item keep the reset layout and get no name.
        /// </summary>
        void CreateItem(Transform trans, int index)
        {
            int itemid = mItemIdList[index];
            X_Item.Data.Values item;
            GiftListItemDesc smallitemdesc = trans.GetComponent<GiftListItemDesc>();
            smallitemdesc.mItemView.SetActive(false);
            smallitemdesc.mHeroImg.gameObject.SetActive(true);
            smallitemdesc.mOwnerOgj.SetActive(false);
            smallitemdesc.mOwnerText.SetTextById(30312);
            smallitemdesc.mNameBg.SetActive2(true);

            if (TBL.X_Item.Data.map.TryGetValue(itemid, out item))
            {
                string itemName = string.Empty;
                // For a skin, heroId falls back to 0 and the name to empty when no skin info is
                // found. The owned mark shows when the player has that skin for that hero.
                if (item.features_type == 11)
                {
                    X_Skin.Data.Values skinInfo = UIGlobalFunction.Instance.GetSkinInfoById(itemid);
                    int heroId = skinInfo != null ? skinInfo.heroId : 0;
                    mIconLoader.AddLoadSkin(smallitemdesc.mHeroImg, heroId, itemid);
                    itemName = skinInfo != null ? skinInfo.name.GetStringById() : string.Empty;
                    if (mPlayerInfo.IsSkinGet((uint)heroId, (uint)itemid))
                    {
                        smallitemdesc.mOwnerOgj.SetActive(true);
                    }
                }
                else if (item.features_type == 18)
                {
                    // For a hero, the item id is used directly as the hero id for the sprite,
                    // config and owned check. heroInfo is used without a null check.
                    smallitemdesc.mHeroImg.sprite = UIGlobalFunction.Instance.GetHeroNormalSpriteById(itemid);
                    X_Hero.Data.Values heroInfo = UIGlobalFunction.Instance.GetHeroConfigurationDataById(itemid);
                    itemName = heroInfo.hero_name_e.GetStringById();
                    if (mPlayerInfo.IsHeroGet((uint)itemid))
                    {
                        smallitemdesc.mOwnerOgj.SetActive(true);
                    }
                }
                else
                {
                    // Ordinary items switch to the small icon view with their count and hide the
                    // large image and the name background.
                    smallitemdesc.mItemView.SetActive(true);
                    smallitemdesc.mHeroImg.gameObject.SetActive(false);
                    string itemNum = mItemNumList[index].ToString();
                    smallitemdesc.mItemNum.SetText(itemNum);
                    smallitemdesc.mNameBg.SetActive2(false);
                    mIconLoader.AddLoadIcon(smallitemdesc.mItemImg, item.id);
                    itemName = item.name.GetStringById();
                }
                smallitemdesc.mItemName.SetText(itemName);
            }
        }
    }
}
