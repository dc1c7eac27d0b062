/*
 * Handles a mall purchase on the client side. An open event stores the target id and usage
 * category and shows the buy panel. The server's mall-buy reply then closes that panel and the buy
 * tips panel and, on success, routes by the configured item type to a handler. The handler reports
 * the purchase and refreshes whichever store, rune or hero-select views are open. Gift-like items
 * trigger a follow-up inventory-use request, whose reply fills the shared TreasureBoxDatas list
 * and opens the gift contents panel. Handlers are subscribed in InitEvent and removed in Dispose,
 * so no reply reaches this class before InitEvent has run.
 */
using System.Collections.Generic;
using TBL;
using dataconfig;
using proto;
using ProtoBuf;
using X_Card = TBL.X_Card;
using X_Hero = TBL.X_Hero;
using X_Item = TBL.X_Item;
using X_Package = TBL.X_Package;
using X_Skin = TBL.X_Skin;

namespace DRALEBEX
{
    /// <summary>
    /// Panel logic that owns the buy panel view in mView and keeps the last requested id and usage
    /// category between the open event and Active.
    /// </summary>
    public class BuyItemLogic : BasePanelLogic
    {
        int mBuyType;
        /// <summary>
        /// Id taken from slot 0 of the open event and handed to the view as the first panel
        /// argument.
        /// </summary>
        int mBuyId;
        int mPayType;
        /// <summary>
        /// Set to BUY_ITEM on every open and overridden only when the open event carries a second
        /// value.
        /// </summary>
        int mUsageCategory;

        public BuyItemLogic()
        {
        }

        public override void Active()
        {
            // Arguments go in a fixed order, id first and category second, so the view must read
            // them in that order.
            object[] pArgs = new object[] { mBuyId, mUsageCategory };
            mView = UIPanelManager.ShowPanelByCanvas2("PanelBuyItemView", pArgs);
            // Links the new view back to this logic so the view can reach it.
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            // Each subscription here is removed in Dispose with the same method reference.
            PanelEvents.notifier.Regist("PANEL_BUY_ITEM_OPEN", OnOpen);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.MALL_BUY_RSP, OnBuyItemRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.INVENTORY_USE_RSP, OnUseGiftRsp);
        }

        private void OnOpen(ref EventArguments e)
        {
            // e.param is expected to be an int array: slot 0 is the id and the optional slot 1 is
            // the usage category. For example, {1001} opens with BUY_ITEM, while {1001, 2} opens
            // with category 2.
            int[] msg       = e.param as int[];
            int   heroId    = msg[0];
            mBuyId          = heroId;
            // Reset before the optional override so that a category from an earlier open does not
            // carry over.
            mUsageCategory  = PanelBuyItemView.UsageCategory.BUY_ITEM;
            if (msg.Length > 1)
            {
                mUsageCategory = msg[1];
            }

            // Runs last because Active reads both fields to build the panel arguments.
            Active();
        }

        // 使用背包物品回包
        private void OnUseGiftRsp(IExtensible rspt)
        {
            // This handles the reply to the inventory-use request sent by the gift and rune chest
            // purchase paths. Only a zero return code is acted on.
            InventoryUseRsp rsp     = rspt as InventoryUseRsp;
            if (rsp.ret.ret == 0)
            {
                X_Item.Data.Values data;
                // Item ids that are missing from the item table are ignored.
                if (X_Item.Data.map.TryGetValue((int)rsp.item_id, out data))
                {
                    // 如果使用的礼包
                    if (data.features_type == 9)
                    {
                        // The shared list is cleared first so the gift panel gets only this
                        // reply's items.
                        TreasureBoxDatas.Instance.mItemdataInfo.Clear();
                        for (int i = 0; i < rsp.production_list.Count; i++)
                        {
                            uint  id         = rsp.production_list[i].id;
                            // Entries with id 0 are skipped and never reach the list.
                            if (id != 0)
                            {
                                ItemdataInfo data1 = new ItemdataInfo();
                                data1.ItemId     = id;
                                data1.ItemCnt    = rsp.production_list[i].count;
                                // An entry is flagged IsRepeat when real_production_list is
                                // non-empty and its entry at the same index has a different id.
                                // For example, production id 5 with real id 8 at index i sets
                                // IsRepeat, while equal ids leave it false.
                                if (rsp.real_production_list.Count > 0 && 
                                    rsp.production_list[i].id != rsp.real_production_list[i].id)
                                {
                                    data1.IsRepeat = true;
                                }
                                TreasureBoxDatas.Instance.mItemdataInfo.Add(data1);
                            }
                        }

                        // 打开物品展示界面
                        PanelGetgiftitems panel = new PanelGetgiftitems();
                        // The panel opens only after TreasureBoxDatas holds this reply's items.
                        panel.ShowAllItem((int)rsp.item_id);

                        // 刷新商店
                        StoreLogic mStore = GameLogic.Instance.mUILogic.mStore;
                        PanelStoreView view = mStore.mView as PanelStoreView;
                        // The store refresh happens only when the store view exists and is open.
                        if (null != view && view.IsOpen())
                        {                    
                            view.OnBuyGiftRsp();
                            view.OnBuyChest();
                        }
                    }
                }
            }     
        }

        /// <summary>
        /// Runs for every mall buy reply, success or failure. It first closes this logic's buy
        /// panel and the buy tips panel if they are open, then branches on the return code.
        /// </summary>
        private void OnBuyItemRsp(IExtensible rsp)
        {
            StoreLogic mStore                = GameLogic.Instance.mUILogic.mStore;
            PanelHeroDetailLogic mHeroDetail = GameLogic.Instance.mUILogic.mHeroDetail;
            PanelStoreView view              = mStore.mView as PanelStoreView;
            PanelHeroDetailView heroView     = mHeroDetail.mView as PanelHeroDetailView;
            PanelSelectHeroLogic heroLogic   = GameLogic.Instance.mUILogic.mHeroSelect;
            PanelSelectHeroView       selectHeroView = heroLogic.mView as PanelSelectHeroView;
            BasePanel                 tipsPanel      = UIPanelManager.GetPanel("PanelBuyItemTipsView");
            MallBuyRsp                Rsp            = rsp as MallBuyRsp;          

            // Both panels are closed whatever the result, before any success handling or error
            // tip.
            if (null != mView && mView.IsOpen())
            {
                mView.HidePanel(true);               
            }

            if (null != tipsPanel && tipsPanel.IsOpen())
            {
                UIPanelManager.HidePanelByTypeFromStack(tipsPanel, true);
            }

            // 成功回包
            if (Rsp.ret.ret == 0)
            { 
                // mall_conf_id is the key for the mall config lookup, not an item table id.
                int item_buy = (int)Rsp.mall_conf_id;
                OnBuyMallItemSuccess(item_buy, Rsp);

            }
            else// 失败回包
            {
                // On failure the tip text comes from the reply's return code.
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(Rsp.ret.GetErrorNoteStringById(), true, false);
            }
        }

        // 购买商品成功
        private void OnBuyMallItemSuccess(int mallId, MallBuyRsp Rsp)
        {
            // Looks up the mall entry by config id and dispatches on itemtype. Missing ids and
            // item types other than 1 to 5, 21 and 28 do nothing.
            x_mall_conf itemData;
            if(MallConfigExt.MallStoreIdItemList.TryGetValue(mallId, out itemData))
            {              
                switch (itemData.itemtype)
                {
                    case 1:
                    // Types 1 and 2 share one path, and the single item id is wrapped in a list
                    // because the trial-hero event takes a list.
                    case 2: // 英雄或皮肤
                    {
                        var list = new List<int>();
                        list.Add(itemData.itemid);
                        // storebigtype is passed on because it later decides skin versus hero.
                        OnSkinOrHeroBuySuccess(itemData.storebigtype, list, Rsp, itemData);
                        break;
                    }
                    case 3:   // 礼包
                    {
                        OnBuyGiftSuccess(itemData, Rsp);
                        break;
                    }
                    case 4:  // 物品
                    {
                        OnBuyItemSuccess(itemData, Rsp);
                        break;
                    }
                    case 5:  // 卡牌
                    {
                        OnCardBuySuccess(itemData, Rsp);
                        break;
                    }
                    case 21://符文宝箱
                    {
                        OnRuneChestBuyRsp(Rsp);
                        break;
                    }
                    case 28: //英雄出生动作
                    {
                        // Uses the reply's item id and count, not the mall entry's itemid.
                        OnBuyBornAccelerateEffectSuc(Rsp.item_id, Rsp.item_count);
                        break;
                    }

                    default:
                        break;
                }
            } 
        }


        /// <summary>
        /// Reports using the mall entry's itemid plus the reply's consumed item, consumed count and
        /// bought count. It refreshes the store only if it is open, and shows the tip in every
        /// case.
        /// </summary>
        private void OnBuyItemSuccess(x_mall_conf item, MallBuyRsp Rsp)
        {
            StoreLogic mStore = GameLogic.Instance.mUILogic.mStore;
            PanelStoreView view = mStore.mView as PanelStoreView;

            DeltaDNAWrapper.ReportItemBuy(item.itemid, (int)Rsp.consume_item_id ,Rsp.consume_item_count,(int)Rsp.item_count);
            
            if (null != view && view.IsOpen())
            {
                view.OnBuyItemRsp();
            }

            UIPanelManager.ShowTipsWithText(30314.GetStringById());
        }

        // 购买礼包成功
        private void OnBuyGiftSuccess(x_mall_conf item, MallBuyRsp Rsp)
        {
            // Refreshes the open store and reports using the reply's item id. If the item is a
            // box, or a resource item whose features_cnt[1] is 1, it sends an inventory-use
            // request, and the reply to that request is handled by OnUseGiftRsp.
            StoreLogic mStore = GameLogic.Instance.mUILogic.mStore;
            PanelStoreView view = mStore.mView as PanelStoreView;

            if (null != view && view.IsOpen())
            {                
                view.OnBuyGiftRsp();
                view.OnBuyChest();
            }

            DeltaDNAWrapper.ReportItemBuy((int)Rsp.item_id, (int)Rsp.consume_item_id, Rsp.consume_item_count, (int)Rsp.item_count);

            X_Item.Data.Values itemInfo;
            if (X_Item.Data.map.TryGetValue((int)Rsp.item_id, out itemInfo))
            {
                // 类型为礼包时，需要发起协议使用物品再获得道具
                if (itemInfo.features_type == (int)EItemType.E_ITEM_TYPE_BOX ||            
                   (itemInfo.features_type == (int)EquipType.ITEM_RESOURCE && itemInfo.features_cnt[1] == 1))
                {
                    // The request uses the bought count. For example, buying 3 of a box item sends
                    // item_id set to that item's id and item_count set to 3.
                    InventoryUseReq req = new InventoryUseReq();
                    req.item_id = (uint)itemInfo.id;
                    req.item_count = (int)Rsp.item_count;
                    NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.INVENTORY_USE_REQ, E_NetZoneCmd.INVENTORY_USE_RSP, req);
                }
            }         
        }

        // 购买随机符文宝箱
        private void OnRuneChestBuyRsp(MallBuyRsp Rsp)
        {
            // Refreshes only the chest part of the open store. Unlike the gift path, only resource
            // items with features_cnt[1] equal to 1 are opened, and boxes are not.
            StoreLogic mStore = GameLogic.Instance.mUILogic.mStore;
            PanelStoreView view = mStore.mView as PanelStoreView;

            if (null != view && view.IsOpen())
            {
                view.OnBuyChest();
            }
            X_Item.Data.Values itemInfo;
            if (X_Item.Data.map.TryGetValue((int)Rsp.item_id, out itemInfo))
            {
                // 类型为礼包时，需要发起协议使用物品再获得道具
                if (itemInfo.features_type == (int)EquipType.ITEM_RESOURCE && itemInfo.features_cnt[1] == 1)
                {
                    InventoryUseReq req = new InventoryUseReq();
                    req.item_id = (uint)itemInfo.id;
                    req.item_count = (int)Rsp.item_count;
                    NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.INVENTORY_USE_REQ, E_NetZoneCmd.INVENTORY_USE_RSP, req); 
                }
            }
        }

        //  购买英雄动作加速
        private void OnBuyBornAccelerateEffectSuc(uint itemId, uint count)
        {
            // Confirms the purchase with a tips panel listing one item. Nothing is sent unless the
            // item id is in the item table and the player presses the button.
            X_Item.Data.Values itemInfo;
            if (X_Item.Data.map.TryGetValue((int)itemId, out itemInfo))
            {
                PanelTipsWithBtn.TipParams info = new PanelTipsWithBtn.TipParams();
                ItemdataInfo               data = new ItemdataInfo();
                data.ItemId = itemId;
                data.ItemCnt = (int)count;
                info.Items = new List<ItemdataInfo>();
                info.Items.Add(data);
                info.Title = 30130.GetStringById();
                info.PanelType = 1;
                info.BtnTips = 7015.GetStringById();
                var panel = UIPanelManager.ShowTipsWithBtn(info);
                // The callback captures itemId, so the request carries the id bought here. It
                // sends that id as effect_id together with oper_type 0.
                panel.BtnCallback = () =>
                {
                    MainUseEffectReq req = new MainUseEffectReq();
                    req.effect_id = (int)itemId;
                    req.oper_type = 0;
                    SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.MAIN_USE_EFFECT_REQ, req);
                };
            }
        }

        // 英雄或者皮肤购买成功
        private void OnSkinOrHeroBuySuccess(int storeType, List<int> idList, MallBuyRsp Rsp, x_mall_conf data)
        {
            // Refreshes and hides the store and hides the hero detail view if they are open, then
            // may show the trial-hero panel.
            StoreLogic mStore                 = GameLogic.Instance.mUILogic.mStore;
            PanelHeroDetailLogic mHeroDetail  = GameLogic.Instance.mUILogic.mHeroDetail;
            PanelStoreView        view        = mStore.mView as PanelStoreView;
            PanelHeroDetailView heroView      = mHeroDetail.mView as PanelHeroDetailView;
            PanelSelectHeroLogic heroLogic    = GameLogic.Instance.mUILogic.mHeroSelect;
            PanelSelectHeroView selectHeroView= heroLogic.mView as PanelSelectHeroView;
            // Store type 4 is treated as skin (type 0) and every other store type as hero (type
            // 1). The same test picks the table in ReportHeroOrSkinData.
            int type                          = (storeType == 4) ? 0 : 1;

            // Reporting runs before any view changes and does not depend on which views are open.
            ReportHeroOrSkinData(storeType, Rsp, data);

            if (null != view && view.IsOpen())
            {
                // 皮肤
                if (type == 0)
                {
                    view.OnBuySkinRsp(storeType);
                }
                // 英雄
                else
                {
                    view.OnBuyHeroRsp(storeType);
                }
                // The store is hidden only after it has handled the refresh call.
                view.HidePanel(true);
            }
            
            if (null != heroView && heroView.IsOpen())
            {
                heroView.HidePanel(true);
            }

            // 不是英雄选择界面打开的，需要弹出试用信息
            if (null == selectHeroView || !selectHeroView.IsOpen())
            {
                // Reached only when the hero-select view is absent or closed. The event arguments
                // are the id list and 0.
                object[] args = new object[]{ idList, 0 };
                PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", args);      
            }
        }

        // 数数log
        private void ReportHeroOrSkinData(int storeType, MallBuyRsp Rsp, x_mall_conf data)
        {
            // Store type 4 reports from the skin table and every other type from the hero table. A
            // failed lookup sends no report and raises no error.
            if (storeType == 4)
            {
                X_Skin.Data.Values info;
                if (X_Skin.Data.map.TryGetValue(data.itemid, out info))
                {
                    DeltaDNAWrapper.ReportSkinBuy(info.id, (int)Rsp.consume_item_id, Rsp.consume_item_count, info.heroId);
                }
            }
            else
            {
                X_Hero.Data.Values info;
                if (X_Hero.Data.map.TryGetValue(data.itemid, out info))
                {
                    DeltaDNAWrapper.ReportHeroBuy(info.id, (int)Rsp.consume_item_id, Rsp.consume_item_count, info.occupation);
                }
            }
        }

        // 数数log
        private void ReportBuyCard(x_mall_conf item, MallBuyRsp Rsp)
        {          
            // The mall entry's itemid is used as the card table key, and a missing card sends
            // nothing.
            X_Card.Data.Values info;
            if (X_Card.Data.map.TryGetValue(item.itemid, out info))
            {
                DeltaDNAWrapper.ReportCardBuy(info.id, (int)Rsp.consume_item_id, Rsp.consume_item_count, info.hero_id);
            }
        }

        // 购买卡牌成功
        private void OnCardBuySuccess(x_mall_conf item, MallBuyRsp Rsp)
        {
            // Reports the card first. The two view branches are independent, so both, one or
            // neither may run, depending on which views are open.
            PanelRuneLogic mCardLogic         = GameLogic.Instance.mUILogic.mRuneLogic;
            PanelRuneMainView cardMainView    = mCardLogic.mView as PanelRuneMainView;
            PanelSelectHeroLogic heroLogic    = GameLogic.Instance.mUILogic.mHeroSelect;
            PanelSelectHeroView selectHeroView= heroLogic.mView as PanelSelectHeroView;

            ReportBuyCard(item, Rsp);

            // 卡牌展示
            if (null != cardMainView && cardMainView.IsOpen())
            {
                var list = new List<int>();
                list.Add(item.itemid);
                // The arguments are the one-id list followed by two zeros.
                object[] param = new object[] { list, 0, 0 };
                BasePanel panel = UIPanelManager.ShowPanelByTopCanvas("PanelCardShow", param);
                cardMainView.OnBuyCardSuccess();
            }


            // The tip is shown only on this branch, so a card bought while only the rune view is
            // open gets the card show panel instead.
            if (null != selectHeroView && selectHeroView.IsOpen())
            {
                selectHeroView.OnBuyCardSuccess();
                UIPanelManager.ShowTipsWithText(30314.GetStringById());
            }  
        }

        // 打开礼包界面
        public void ShowGiftItem(int itemId)
        {
            // Fills TreasureBoxDatas from the package table rather than from a server reply. The
            // id must be a box in the item table and must also have a package entry, otherwise
            // nothing happens.
            StoreLogic mStore = GameLogic.Instance.mUILogic.mStore;
            PanelStoreView view = mStore.mView as PanelStoreView;
            X_Item.Data.Values info;
            X_Package.Data.Values packageInfo;
            if (X_Item.Data.map.TryGetValue(itemId, out info) && info.features_type == (int)EItemType.E_ITEM_TYPE_BOX 
                && X_Package.Data.map.TryGetValue(itemId, out packageInfo))
            {
                TreasureBoxDatas.Instance.mItemdataInfo.Clear();
                // item_id and item_num are read at the same index, and zero ids are skipped. For
                // example, ids {10, 0, 12} with counts {1, 0, 5} give two entries: 10 with count 1
                // and 12 with count 5.
                for (int i = 0; i < packageInfo.item_id.Length; i++)
                {
                    int id = packageInfo.item_id[i];
                    if (id != 0)
                    {
                        ItemdataInfo data = new ItemdataInfo();
                        data.ItemId  = (uint)id;
                        data.ItemCnt = packageInfo.item_num[i];
                        TreasureBoxDatas.Instance.mItemdataInfo.Add(data);
                    }
                }

                if (null != view && view.IsOpen())
                {
                    // The open store is hidden before the gift panel is shown.
                    view.HidePanel(true);
                }

                PanelGetgiftitems panel = new PanelGetgiftitems();
                panel.ShowAllItem(itemId);
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// Makes Dispose run its body only once, however many times it is called.
        /// </summary>
        bool mDisposed;
        public override void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;
            
            base.Dispose();
            // Each unsubscription is skipped when its source instance is null.
            if (PanelEvents.notifier != null)
            {
                PanelEvents.notifier.Remove("PANEL_BUY_ITEM_OPEN", OnOpen);
            }

            if (SimpleSingleton<BridgeZone>.Instance != null)
            {
                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.MALL_BUY_RSP, OnBuyItemRsp);
                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.INVENTORY_USE_RSP, OnUseGiftRsp);
            }
        }
    }

}
