// Recharge: a recharge row's Buy, as the recharge view sends it, through the client's PurchaseLogic, the store stand-in and
// the stand-in game server, started in-process on loopback.
using System;
using UnityEngine;
using DRALEBEX;
using Prime31;
using Xunit;

// The engine stand-in, the game's singletons and its static tables are one per process: this runs in the collection of
// the other tests that use them, one at a time.
[Collection("Tables")]
public class RechargeTests : ZoneTestBase
{
	// The first row of the shipped X_Recharge sheet: 60 diamonds, and 60 more on its first purchase.
	const string PRODUCT = "diamond_60";

	int Diamonds()
	{
		lock (mServer.Gate)
			return mServer.Accounts.ByUid(mAccount.uid).Count(GameServer.Account.DIAMOND_ID);
	}

	[Fact]
	public void BuyUnpaidGrantsNothingAndPaidGrantsTheRowsDiamonds()
	{
		Connect();
		TouristLogin();
		int before = Diamonds();
		PurchaseLogic.Create();
		string heard = null;
		Notifier.Eventhandler succeeded = delegate (ref EventArguments e) { heard = E_PurchaseEvent.UI_PurchaseSucceed + " " + e.param; };
		Notifier.Eventhandler failed = delegate (ref EventArguments e) { heard = E_PurchaseEvent.UI_PurchaseFailed + " " + e.param; };
		E_PurchaseEvent.sNotifier.Regist(E_PurchaseEvent.UI_PurchaseSucceed, succeeded);
		E_PurchaseEvent.sNotifier.Regist(E_PurchaseEvent.UI_PurchaseFailed, failed);
		GameObject row = new GameObject("Item");
		try
		{
			RechargeListItemDesc item = row.AddComponent<RechargeListItemDesc>();
			item.RechargeItemID = PRODUCT;

			// The store answers unpaid: the purchase fails and the server grants nothing.
			E_PurchaseEvent.sNotifier.DispatchCmd(E_PurchaseEvent.Buy, item);
			Assert.True(StepUntil(() => heard != null));
			Assert.Equal(E_PurchaseEvent.UI_PurchaseFailed + " " + PRODUCT, heard);
			Assert.Equal(before, Diamonds());

			// The test makes the store answer paid: the server checks the order and grants the row's diamonds.
			heard = null;
			FaceBookIAB.AnswerPaidForTest(PRODUCT);
			E_PurchaseEvent.sNotifier.DispatchCmd(E_PurchaseEvent.Buy, item);
			Assert.True(StepUntil(() => heard != null));
			Assert.Equal(E_PurchaseEvent.UI_PurchaseSucceed + " " + PRODUCT, heard);
			Assert.Equal(before + 60 + 60, Diamonds());
			Assert.False(PlayerPrefs.HasKey("receipt_data"));
		}
		finally
		{
			E_PurchaseEvent.sNotifier.Remove(E_PurchaseEvent.UI_PurchaseSucceed, succeeded);
			E_PurchaseEvent.sNotifier.Remove(E_PurchaseEvent.UI_PurchaseFailed, failed);
			UnityEngine.Object.Destroy(row);
		}
	}
}
