using System.Collections.Generic;
using System.Text;
using Prime31;
using ProtoBuf;
using proto;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// The purchase flow between the store panels, the device's store and the game's server: a Buy
    /// (UI_PurchaseBegin) asks the store for the product; an unpaid answer is UI_PurchaseFailed. A
    /// paid answer's receipt is kept (receipt_data, production_id) until the server has checked it
    /// (ANDROID_PAY_REQ), which grants the recharge and answers: UI_PurchaseSucceed, or
    /// UI_PurchaseFailed when it refuses the receipt.
    /// </summary>
    public class PurchaseLogic
    {
        public static PurchaseLogic Current { get; private set; }

        private const string RECEIPT_KEY = "receipt_data";
        private const string SIGNATURE_KEY = "receipt_signature";
        private const string PRODUCT_KEY = "production_id";

        private PurchaseLogic()
        {
            E_PurchaseEvent.sNotifier.Regist(E_PurchaseEvent.Buy, OnBuy);
            BridgeZone.Instance.Regist((uint)CMD.PaySvrCmd.ANDROID_PAY_RSP, OnPayRsp);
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
        /// money type and amount, in hundredths as the views read it (499 is "USD 4.99").
        /// </summary>
        public string GetProductPrice(string productID)
        {
            TBL.X_Recharge.Data.Values recharge = GetProductInfo(productID);
            if (recharge == null)
                return string.Empty;
            return recharge.money_type + " " + (recharge.money * 0.01).ToString();
        }

        /// <summary>
        /// Sends the kept receipt to the server to check, with the product's price.
        /// </summary>
        public void TryToVerifyWithCache()
        {
            TBL.X_Recharge.Data.Values recharge = GetProductInfo(PlayerPrefs.GetString(PRODUCT_KEY, string.Empty));
            AndroidPayReq req = new AndroidPayReq();
            req.receipt_data = Encoding.UTF8.GetBytes(PlayerPrefs.GetString(RECEIPT_KEY, string.Empty));
            req.signature = PlayerPrefs.GetString(SIGNATURE_KEY, string.Empty);
            if (recharge != null)
            {
                req.currency_type = recharge.money_type;
                req.currency_cnt = recharge.money;
            }
            NetworkManagerSend.Instance.SendCmd((uint)CMD.PaySvrCmd.ANDROID_PAY_REQ, (uint)CMD.PaySvrCmd.ANDROID_PAY_RSP, req);
        }

        /// <summary>
        /// A product kept without a receipt: the store never answered it paid, so nothing is owed.
        /// </summary>
        public void DoConsumeAndVerify()
        {
            Debug.Log("PurchaseLogic: no receipt for " + PlayerPrefs.GetString(PRODUCT_KEY, string.Empty));
            PlayerPrefs.DeleteKey(PRODUCT_KEY);
        }

        private void OnBuy(ref EventArguments e)
        {
            RechargeListItemDesc item = e.param as RechargeListItemDesc;
            string productID = (object)item != null ? item.RechargeItemID : null;
            E_PurchaseEvent.sNotifier.DispatchCmd(E_PurchaseEvent.UI_PurchaseBegin, productID);
            FaceBookIAB.PurchaseProduct(productID, (receipt, signature) => OnStoreAnswer(productID, receipt, signature));
        }

        private void OnStoreAnswer(string productID, string receipt, string signature)
        {
            if (receipt == null)
            {
                E_PurchaseEvent.sNotifier.DispatchCmd(E_PurchaseEvent.UI_PurchaseFailed, productID);
                return;
            }
            PlayerPrefs.SetString(PRODUCT_KEY, productID);
            PlayerPrefs.SetString(RECEIPT_KEY, receipt);
            PlayerPrefs.SetString(SIGNATURE_KEY, signature);
            PlayerPrefs.Save();
            TryToVerifyWithCache();
        }

        /// <summary>
        /// The server's check of the kept receipt: the receipt is done with either way.
        /// </summary>
        private void OnPayRsp(IExtensible rsp)
        {
            AndroidPayRsp payRsp = rsp as AndroidPayRsp;
            string productID = PlayerPrefs.GetString(PRODUCT_KEY, string.Empty);
            PlayerPrefs.DeleteKey(PRODUCT_KEY);
            PlayerPrefs.DeleteKey(RECEIPT_KEY);
            PlayerPrefs.DeleteKey(SIGNATURE_KEY);
            PlayerPrefs.Save();
            E_PurchaseEvent.sNotifier.DispatchCmd(payRsp.ret.ret == 0 ? E_PurchaseEvent.UI_PurchaseSucceed : E_PurchaseEvent.UI_PurchaseFailed, productID);
        }
    }
}
