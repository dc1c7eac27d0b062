// Stand-in for the game's server, one zone connection: heroes and skins, the mystery shop and recharge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using proto;

namespace GameServer
{
	public partial class ZoneSession
	{
		/// <summary>
		/// The role's store parts: every hero the mall opens (an active X_Mall row of the hero kind, 18), those not owned
		/// with no get_time; each hero's skins (its first skin once owned, and those got) and the one it wears; when each
		/// item was got; the lucky wheel's turns today; the mystery box group's end; the mystery shop (refreshed each day)
		/// and the recharges paid.
		/// </summary>
		void FillStore(PbRoleInfo role, Account a)
		{
			foreach (dataconfig.x_mall_conf row in Sheet.Read<dataconfig.x_mall_conf>("X_Mall").FindAll(r => r.storebigtype == (int)dataconfig.E_ArticleType.EAT_HERO && r.active == 1))
			{
				if (!a.Heroes.Contains((uint)row.itemid))
				{
					PbHero h = new PbHero();
					h.id = (uint)row.itemid;
					role.hero_info.hero_list.Add(h);
				}
			}
			List<SkinRow> skins = Sheet.Read<SkinRow>("X_Skin");
			foreach (PbHero h in role.hero_info.hero_list)
			{
				foreach (SkinRow skin in skins.FindAll(r => r.heroId == h.id && ((r.auto_get == 1 && h.get_time > 0) || a.Skins.ContainsKey((uint)r.id))))
				{
					PbSkin s = new PbSkin();
					s.id = (uint)skin.id;
					s.get_time = skin.auto_get == 1 ? h.get_time : a.Skins[(uint)skin.id];
					h.skin_list.Add(s);
				}
				uint worn;
				SkinRow first = skins.Find(r => r.heroId == h.id && r.auto_get == 1);
				h.skin_id = a.SkinInUse.TryGetValue(h.id, out worn) ? worn : first != null && h.get_time > 0 ? (uint)first.id : 0;
			}
			foreach (PbItem item in role.inventory_info.item_list)
			{
				uint got;
				item.get_time = a.Items.GetTime.TryGetValue(item.id, out got) ? got : a.Created;
			}
			role.mall_info.lucky_wheel_info.drawn_times = a.LuckyWheelDay == NextDay() - 86400 ? a.LuckyWheelTimes : 0;
			MysteryBoxGroupRow group = Sheet.Read<MysteryBoxGroupRow>("X_MysteryBoxGroup").Find(r => r.group_id == role.mall_info.mystery_box_info.group_id);
			if (group != null)
				role.mall_info.mystery_box_info.end_time = (uint)new DateTimeOffset(DateTime.ParseExact(group.end_time_dt, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), TimeSpan.Zero).ToUnixTimeSeconds();
			if (Now() >= a.MysteryNext)
			{
				StockMysteryMall(a);
				a.MysteryNext = NextDay();
			}
			role.mystery_mall_info.mall_id_list.AddRange(a.MysteryMall);
			foreach (KeyValuePair<int, int> bought in a.MysteryBought)
			{
				PbRoleMysteryMallItem item = new PbRoleMysteryMallItem();
				item.mall_id = bought.Key;
				item.buy_times = bought.Value;
				role.mystery_mall_info.buy_item_list.Add(item);
			}
			role.mystery_mall_info.next_refresh_time = a.MysteryNext;
			role.mystery_mall_info.manual_refresh_count = a.MysteryRefreshes;
			role.pay_info.paid_times = a.Recharges.Count;
			foreach (uint id in a.Recharges.Distinct())
			{
				PbPayDetailInfo paid = new PbPayDetailInfo();
				paid.id = id;
				role.pay_info.pay_info_list.Add(paid);
			}
		}

		/// <summary>
		/// An item got: a hero (X_Item of the hero kind, 18) joins the role's heroes, a skin (kind 11) its hero's skins,
		/// anything else is held as items.
		/// </summary>
		void Give(uint id, int count)
		{
			ItemRow item = Sheet.Read<ItemRow>("X_Item").Find(r => r.id == id);
			if (item != null && item.features_type == (int)dataconfig.E_ArticleType.EAT_HERO)
			{
				if (!Account.Heroes.Contains(id))
					Account.Heroes.Add(id);
			}
			else if (item != null && item.features_type == (int)dataconfig.E_ArticleType.EAT_SKIN)
			{
				if (!Account.Skins.ContainsKey(id))
					Account.Skins[id] = Now();
			}
			else
				Account.Items[id] = Account.Count(id) + count;
		}

		/// <summary>
		/// Puts on a skin the role holds (its hero owned, the skin its first or got).
		/// </summary>
		void HeroUseSkin(HeroUseSkinReq req)
		{
			HeroUseSkinRsp rsp = new HeroUseSkinRsp();
			SkinRow skin = Sheet.Read<SkinRow>("X_Skin").Find(r => r.id == req.skin_id);
			if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else if (skin == null || !Account.Heroes.Contains((uint)skin.heroId) || (skin.auto_get != 1 && !Account.Skins.ContainsKey(req.skin_id)))
				rsp.ret = Error(ERR_NO_SUCH, "no such skin");
			else
			{
				Account.SkinInUse[(uint)skin.heroId] = req.skin_id;
				rsp.ret = Ok();
			}
			Send(E_NetZoneCmd.MAIN_HERO_USE_SKIN_RSP, rsp);
			SyncRole();
		}

		// A turn of the lucky wheel, counted on the day it is taken (a new day starts from none).
		void CountLuckyWheelTurn()
		{
			if (Account.LuckyWheelDay != NextDay() - 86400)
			{
				Account.LuckyWheelDay = NextDay() - 86400;
				Account.LuckyWheelTimes = 0;
			}
			Account.LuckyWheelTimes++;
		}

		// The mystery shop's goods anew: one of each group's rows, weighted by probability, none bought yet.
		static void StockMysteryMall(Account a)
		{
			a.MysteryMall.Clear();
			a.MysteryBought.Clear();
			foreach (IGrouping<int, MysteryMallRow> group in Sheet.Read<MysteryMallRow>("X_MysteryMall").GroupBy(r => r.group_id))
				a.MysteryMall.Add(Pick(group.ToList(), r => r.probability).id);
		}

		/// <summary>
		/// The player's refresh of the mystery shop (no X_MysteryMallRefresh rows price it, so it is free); the role's new
		/// goods reach the client before the answer, which the view redraws on.
		/// </summary>
		void MysteryMallRefresh()
		{
			MysteryMallRefreshRsp rsp = new MysteryMallRefreshRsp();
			if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else
			{
				StockMysteryMall(Account);
				Account.MysteryRefreshes++;
				rsp.ret = Ok();
			}
			SyncRole();
			Send(E_NetZoneCmd.MYSTERY_MALL_REFRESH_RSP, rsp);
		}

		/// <summary>
		/// Buys buy_times of a good on offer, at its discounted price each, while the shop still sells that many.
		/// </summary>
		void MysteryMallBuy(MysteryMallBuyReq req)
		{
			MysteryMallBuyRsp rsp = new MysteryMallBuyRsp();
			rsp.mall_conf_id = req.mall_conf_id;
			rsp.buy_times = req.buy_times;
			MysteryMallRow row = Sheet.Read<MysteryMallRow>("X_MysteryMall").Find(r => r.id == req.mall_conf_id);
			int times = (int)Math.Max(1u, req.buy_times), bought = 0;
			if (Account != null)
				Account.MysteryBought.TryGetValue(req.mall_conf_id, out bought);
			if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else if (row == null || !Account.MysteryMall.Contains(row.id) || bought + times > row.buy_times)
				rsp.ret = Error(ERR_NO_SUCH, "not on offer");
			else if (Account.Count((uint)row.consume_item_id) < row.consume_item_discount * times)
				rsp.ret = Error(ERR_NOT_ENOUGH, "not enough");
			else
			{
				Account.Items[(uint)row.consume_item_id] = Account.Count((uint)row.consume_item_id) - row.consume_item_discount * times;
				Give((uint)row.item_id, row.item_count * times);
				Account.MysteryBought[row.id] = bought + times;
				PbItem item = new PbItem();
				item.id = (uint)row.item_id;
				item.count = row.item_count * times;
				rsp.items.Add(item);
				rsp.ret = Ok();
			}
			SyncRole();
			Send(E_NetZoneCmd.MYSTERY_MALL_BUY_RSP, rsp);
		}

		/// <summary>
		/// A store's receipt for a recharge: the store that sold it tells whether it took the payment and for which product;
		/// a paid order, once, grants its X_Recharge row's diamonds (the first purchase of a row with its bonus). Any other
		/// receipt is unpaid.
		/// </summary>
		void AndroidPay(AndroidPayReq req)
		{
			AndroidPayRsp rsp = new AndroidPayRsp();
			string product = Prime31.FaceBookIAB.VerifyPurchase(Encoding.UTF8.GetString(req.receipt_data ?? new byte[0]), req.signature);
			RechargeRow row = product == null ? null : Sheet.Read<RechargeRow>("X_Recharge").Find(r => r.google_product_id == product);
			if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else if (row == null || !mServer.PaidOrders.Add(req.signature))
				rsp.ret = Error(ERR_UNPAID, "unpaid");
			else
			{
				rsp.is_first_recharge = !Account.Recharges.Contains((uint)row.id);
				Account.Items[Account.DIAMOND_ID] = Account.Count(Account.DIAMOND_ID) + row.jewel + (rsp.is_first_recharge ? row.first_charge : row.discount);
				Account.Recharges.Add((uint)row.id);
				rsp.ret = Ok();
			}
			Send(E_NetZoneCmd.ANDROID_PAY_RSP, rsp);
			SyncRole();
		}
	}
}
