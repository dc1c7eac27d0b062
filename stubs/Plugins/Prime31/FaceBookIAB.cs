// Stand-in for Prime31's FaceBookIAB (Facebook events and in-app purchases); the device's store is not rebuilt: an event
// records one log line, and the store answers every purchase unpaid, except the next purchase of a product that a test's own
// call (AnswerPaidForTest) made it answer paid. A paid order is recorded in the purchase event data, and the store can tell
// whether a receipt is one of its paid orders (VerifyPurchase), as the game's server asks it.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class FaceBookIAB
	{
		/// <summary>
		/// Event data of first purchases made since the last ClearPayData.
		/// </summary>
		public static List<Dictionary<string, string>> FirstPayData = new List<Dictionary<string, string>>();

		/// <summary>
		/// Event data of purchases made since the last ClearPayData.
		/// </summary>
		public static List<Dictionary<string, string>> PayData = new List<Dictionary<string, string>>();

		// The products whose next purchase a test made paid, and the paid orders: signature -> receipt and product.
		static readonly List<string> sPaidNext = new List<string>();
		static readonly Dictionary<string, KeyValuePair<string, string>> sOrders = new Dictionary<string, KeyValuePair<string, string>>();

		public static void SendEventToFaceBook(string eventName, Dictionary<string, string> values)
		{
			string text = string.Empty;
			if (values != null)
			{
				foreach (KeyValuePair<string, string> kv in values)
					text += " " + kv.Key + "=" + kv.Value;
			}
			Console.WriteLine("[FaceBook] event " + eventName + text);
		}

		public static void ClearPayData()
		{
			FirstPayData.Clear();
			PayData.Clear();
		}

		/// <summary>
		/// Only a test calls this: the store answers the next purchase of the product paid.
		/// </summary>
		public static void AnswerPaidForTest(string productId)
		{
			lock (sOrders)
				sPaidNext.Add(productId);
		}

		/// <summary>
		/// Buys the product: the answer is the order's receipt and signature when the store took the payment, or two
		/// nulls (unpaid).
		/// </summary>
		public static void PurchaseProduct(string productId, Action<string, string> answer)
		{
			string receipt = null;
			string signature = null;
			lock (sOrders)
			{
				if (productId != null && sPaidNext.Remove(productId))
				{
					signature = Guid.NewGuid().ToString("N");
					receipt = "{\"orderId\":\"" + Guid.NewGuid().ToString("N") + "\",\"productId\":\"" + productId + "\"}";
					sOrders[signature] = new KeyValuePair<string, string>(receipt, productId);
					PayData.Add(new Dictionary<string, string> { { "product", productId } });
				}
			}
			Console.WriteLine("[IAB] purchase " + productId + ": " + (receipt != null ? "paid" : "unpaid"));
			answer(receipt, signature);
		}

		/// <summary>
		/// The product of a paid order of this store's, named by its receipt and signature as the store gave them; null
		/// for any other.
		/// </summary>
		public static string VerifyPurchase(string receipt, string signature)
		{
			KeyValuePair<string, string> order;
			lock (sOrders)
				return signature != null && sOrders.TryGetValue(signature, out order) && order.Key == receipt ? order.Value : null;
		}
	}
}
