/*
 * Connects the store panel to events and server replies. On PANEL_STORE_OPEN it opens
 * PanelStoreView on a starting page, or moves an already open view to that page. Load, reset,
 * mystery mall and purchase notices are passed to the view when one exists. Some replies act
 * without the view: a cash-bought item is sent straight back as an inventory use request, and a
 * mystery mall purchase of hero or skin items opens a trial display. mStartPageType carries the
 * page chosen in OnOpen into Active, so OnOpen sets it first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto;

namespace DRALEBEX
{
    public class StoreLogic : BasePanelLogic
    {
        private int mStartPageType = 0;

        public StoreLogic()
        {
        }

        public override void Active()
        {
            // mStartPageType is passed as the only panel parameter, so the view opens on the page
            // OnOpen chose, or on 0 when none was given.
            object[] param = new object[] { mStartPageType };
            mView = UIPanelManager.ShowPanel("PanelStoreView", param);
            mView.mLogic = this;
        }

        List<IDisposable> mListCorountine = new List<IDisposable>();
        private string dirPath = Application.persistentDataPath + "/StorePublicImg_{0}.png";

        bool mAddEvents = false;
        public override void InitEvent()
        {

            // InitEvent registers only once; RemoveEvents clears the flag.
            if (mAddEvents)
                return;
            else
                mAddEvents = true;
            PanelEvents.notifier.Regist("PANEL_STORE_OPEN", OnOpen);
            PanelEvents.notifier.Regist("LOAD_STORE_TEXTURE_SUCCESS", OnLoadSuccess);
            PanelEvents.notifier.Regist("LANGUAGE_CHANGED", OnLanguageChanged);

            #region 监听充值成功的消息
            E_PurchaseEvent.sNotifier.Regist("UI_PurchaseSucceed",OnPunchaseSuccssed);
            #endregion

            SimpleSingleton<BridgeZone>.Instance.Regist(131091u, OnBuyItemRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(12311u, OnCashBuyGoods);
            SimpleSingleton<BridgeZone>.Instance.Regist(131391u, OnResetRsp);

            #region 神秘商品
            SimpleSingleton<BridgeZone>.Instance.Regist(131219u, OnMysterBuyRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(131217u, OnMysterRefreshRsp);
            #endregion

        }

		/// <summary>
		/// A purchase success from E_PurchaseEvent refreshes the open store view. Without a view
		/// nothing happens.
		/// </summary>
		private void OnPunchaseSuccssed(ref EventArguments e)
		{
			PanelStoreView view = mView as PanelStoreView;
			if (view != null)
			{
				view.RefreshUI ();
			}
		}

		/// <summary>
		/// On success the mall config is looked up by mall_conf_id, and its item_id is resolved to
		/// a mall entry. If the config id is unknown, nothing happens at all. A nonzero ret shows
		/// the server error text.
		/// </summary>
		private void OnMysterBuyRsp(ProtoBuf.IExtensible rsp)
        {
            MysteryMallBuyRsp rspMsg = rsp as MysteryMallBuyRsp;
            if (rspMsg.ret.ret == 0)
            {
                TBL.X_MysteryMall.Data.Values conf;
                if (TBL.X_MysteryMall.Data.map.TryGetValue(rspMsg.mall_conf_id, out conf))
                {
                    int itemId = conf.item_id;
                    dataconfig.x_mall_conf mallConf = UIGlobalFunction.Instance.GetMallInfoByItemId(itemId);
                    // Mall item types 2 and 1 go to the trial display without refreshing the store
                    // view; every other type, or a missing mall entry, takes the else branch.
                    if (mallConf != null && (mallConf.itemtype == 2 || mallConf.itemtype == 1))
                    {
                        if (mallConf.itemtype == 2)
                        {
                            //先使用
                            proto.HeroUseSkinReq tempData = new proto.HeroUseSkinReq();
                            // For type 2 the item id doubles as a skin id. A HeroUseSkinReq is
                            // sent first, and then the same id is shown through
                            // PANEL_TRIAL_HERO_SHOW.
                            tempData.skin_id = (uint)itemId;
                            NetworkManagerSend.Instance.SendCmd(131092u, 131093u, tempData);

                            //显示
                            List<int> skinIds = new List<int>();
                            skinIds.Add(itemId);
                            // The trial display receives a list of ids followed by 0; type 1
                            // builds the same shape with a hero list.
                            object[] param = { skinIds, 0 };
                            PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", param);
                        }
                        else if(mallConf.itemtype  == 1)
                        {
                            List<int> heroIds = new List<int>();
                            heroIds.Add(itemId);
                            object[] param = { heroIds, 0 };
                            PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", param);
                        }
                    }
                    else
                    {
                        // For other items the mystery mall view is refreshed and tip text 114 is
                        // shown. Both happen only when a store view exists.
                        PanelStoreView view = mView as PanelStoreView;
                        if (view != null)
                        {
                            view.OnMysterMallRsp();
                            UIPanelManager.ShowTipsWithText(114.GetStringById());
                        }
                    }
                }
            }
            else
            {
                UIPanelManager.ShowTipsWithText(rspMsg.ret.GetErrorNoteStringById());
            }
        }
        /// <summary>
        /// Only a successful refresh updates the view; a failure is silent here, unlike a failed
        /// purchase.
        /// </summary>
        private void OnMysterRefreshRsp(ProtoBuf.IExtensible rsp)
        {
            MysteryMallRefreshRsp rspMsg = rsp as MysteryMallRefreshRsp;
            if (rspMsg.ret.ret == 0)
            {
                PanelStoreView view = mView as PanelStoreView;
                if (view != null)
                {
                    view.OnMysterMallRsp();
                }
            }
        }
        /// <summary>
        /// A successful quota reset is passed to the open view; a failure shows nothing.
        /// </summary>
        private void OnResetRsp(ProtoBuf.IExtensible rsp)
        {
            ResetMallPurchaseQuotaRsp ResetMallPurchaseQuotaRsp = rsp as ResetMallPurchaseQuotaRsp;
            if (ResetMallPurchaseQuotaRsp.ret.ret == 0)
            {
                PanelStoreView view = mView as PanelStoreView;
                if (view != null)
                    view.OnResetRsp();
            }
        }
        /// <summary>
        /// Closes PanelBuyItemView first, then immediately sends an InventoryUseReq with the pushed
        /// item's id and count, so the bought item is used right after the push.
        /// </summary>
        private void OnCashBuyGoods(ProtoBuf.IExtensible rsp)
        {

            UIPanelManager.HidePanelByName("PanelBuyItemView", true);
            ClientPushCashBuyGoods pushInfo = rsp as ClientPushCashBuyGoods;
            proto.InventoryUseReq req = new proto.InventoryUseReq();

            
            req.item_id = pushInfo.item.id;
            req.item_count = pushInfo.item.count;
            NetworkManagerSend.Instance.SendCmd(131120u, 131121u, req);
        }


        /// <summary>
        /// Only failures produce output, as a tip with the server error text; success is left to
        /// other updates.
        /// </summary>
        private void OnBuyItemRsp(ProtoBuf.IExtensible rsp)
        {
            proto.BuyRsp BuyRsp = rsp as proto.BuyRsp;
            if (BuyRsp.ret.ret == 0)
            {
            }
            else
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(BuyRsp.ret.GetErrorNoteStringById(), true);
            }
        }

        /// <summary>
        /// The page resets to 0 on every call. The param may be an OperationViewOpenPanelParam,
        /// which gives PageId and an optional item, or an IntValue that is the page number itself.
        /// </summary>
        private void OnOpen(ref EventArguments e)
        {
            StateEnum.OperationViewOpenPanelParam param = null;
            mStartPageType = 0;
            if (e.param != null)
            {
                param = e.param as StateEnum.OperationViewOpenPanelParam; 
                if (param  != null)
                {
                    mStartPageType = param.PageId; 
                }
                else 
                {  
                    mStartPageType = (int)(e.param as IntValue);
                }
            }
            // An open view just moves to the requested page; otherwise Active opens the view using
            // mStartPageType.
            if (mView != null && mView.IsOpen())
            {
                (mView as PanelStoreView).MoveToViewByType(mStartPageType);
            }
            else
            {
                Active();
            }
            // After the page is shown, a positive Param also opens the buy panel for that id. For
            // example, PageId 2 with Param 1005 opens page 2 and then dispatches
            // PANEL_BUY_ITEM_OPEN with {1005}.
            if (param != null && param.Param > 0)
            {
                PanelEvents.notifier.DispatchCmd("PANEL_BUY_ITEM_OPEN", new int[] { param.Param });
            }
        }

        /// <summary>
        /// The loaded texture id is passed on only while the store view is open, so a load
        /// finishing after the view closed is dropped.
        /// </summary>
        private void OnLoadSuccess(ref EventArguments e)
        {
            if (e.param != null)
            {
                int id = (int)(e.param as IntValue);
                PanelStoreView view = mView as PanelStoreView;
                if (view != null && view.IsOpen())
                    view.OnDownloadSuccess(id);
            }
        }

        /// <summary>
        /// Requests the mall config list again in the new language index, and reloads the colon
        /// string used in time displays from text 64.
        /// </summary>
        private void OnLanguageChanged(ref EventArguments e)
        {
            ClientGetMallConfListReq req = new ClientGetMallConfListReq();
            req.language_type = MultiLansMgr.Ins.GetLanguageIndex();
            SimpleSingleton<NetworkManager>.Instance.SendCmd(131388u, req);

            GameConfig.ColonStrForTime = (64.GetStringById());
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        private void RemoveEvents()
        {
            // Mirrors InitEvent's guard so removal happens only after registration; the flag is
            // cleared so InitEvent can register again.
            if (!mAddEvents)
                return;
            else
                mAddEvents = false;

            PanelEvents.notifier.Remove("PANEL_STORE_OPEN", OnOpen);
            PanelEvents.notifier.Remove("LOAD_STORE_TEXTURE_SUCCESS", OnLoadSuccess);
            SimpleSingleton<BridgeZone>.Instance.Remove(131091u, OnBuyItemRsp);
            PanelEvents.notifier.Remove("LANGUAGE_CHANGED", OnLanguageChanged);
            SimpleSingleton<BridgeZone>.Instance.Remove(131391u, OnResetRsp);

            #region 神秘商品
            SimpleSingleton<BridgeZone>.Instance.Remove(131219u, OnMysterBuyRsp);
            SimpleSingleton<BridgeZone>.Instance.Remove(131217u, OnMysterRefreshRsp);
            #endregion

            #region 监听充值成功的消息
            E_PurchaseEvent.sNotifier.Remove("UI_PurchaseSucceed",OnPunchaseSuccssed);
            #endregion
        }

        bool mDisposed = false;
        public override void Dispose()
        {
            // mDisposed makes repeated calls no-ops; on the first call the base class is disposed
            // before the subscriptions are removed.
            if (mDisposed)
                return;
            else
                mDisposed = true;
            base.Dispose();
            RemoveEvents();
        }


    }
}
