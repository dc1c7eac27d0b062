using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// The purchase flow between the store panels and the device's store. No store is reachable
    /// here, so every purchase answers unpaid: a Buy is answered with UI_PurchaseBegin and then
    /// UI_PurchaseFailed, and nothing is ever granted.
    /// </summary>
    public class PurchaseLogic
    {
        public static PurchaseLogic Current { get; private set; }

        private PurchaseLogic()
        {
            E_PurchaseEvent.sNotifier.Regist(E_PurchaseEvent.Buy, OnBuy);
        }

        /// <summary>
        /// Made once; later calls give the same one.
        /// </summary>
        public static PurchaseLogic Create()
        {
            if (Current == null)
            {
                Current = new PurchaseLogic();
            }
            return Current;
        }

        /// <summary>
        /// The store's product id of a recharge row, for the store of this channel.
        /// </summary>
        public string GetProductID(TBL.X_Recharge.Data.Values recharge)
        {
            if (recharge == null)
                return string.Empty;
            if (ChannelConfig.currentClientChannel == ChannelConfig.HuaWeiChannel)
                return recharge.huawei_product_id;
            if (ChannelConfig.currentClientChannel == ChannelConfig.SteamChannel)
                return recharge.steam_product_id;
#if UNITY_IPHONE
            return recharge.ios_proction_id;
#else
            return recharge.google_product_id;
#endif
        }

        /// <summary>
        /// The recharge row that sells this product id, or null.
        /// </summary>
        public TBL.X_Recharge.Data.Values GetProductInfo(string productID)
        {
            List<TBL.X_Recharge.Data.Values> list = TBL.X_Recharge.Data.list;
            for (int i = 0; i < list.Count; i++)
            {
                if (GetProductID(list[i]) == productID)
                    return list[i];
            }
            return null;
        }

        /// <summary>
        /// The price shown for a product: the store gives none here, so the recharge row's own
        /// money type and amount.
        /// </summary>
        public string GetProductPrice(string productID)
        {
            TBL.X_Recharge.Data.Values recharge = GetProductInfo(productID);
            if (recharge == null)
                return string.Empty;
            return recharge.money_type + " " + recharge.money;
        }

        /// <summary>
        /// A receipt kept from an earlier purchase stays unverified: no store can confirm it.
        /// </summary>
        public void TryToVerifyWithCache()
        {
            Debug.Log("PurchaseLogic: no store to verify the cached receipt of " + PlayerPrefs.GetString("production_id", string.Empty));
        }

        public void DoConsumeAndVerify()
        {
            Debug.Log("PurchaseLogic: no store to consume " + PlayerPrefs.GetString("production_id", string.Empty));
        }

        private void OnBuy(ref EventArguments e)
        {
            RechargeListItemDesc item = e.param as RechargeListItemDesc;
            string productID = (object)item != null ? item.RechargeItemID : null;
            E_PurchaseEvent.sNotifier.DispatchCmd(E_PurchaseEvent.UI_PurchaseBegin, productID);
            E_PurchaseEvent.sNotifier.DispatchCmd(E_PurchaseEvent.UI_PurchaseFailed, productID);
        }
    }
}
