// Stand-in for the game's server: one player's account and role, kept in memory while the server runs.
using System.Collections.Generic;
using proto;

namespace GameServer
{
	public class Account
	{
		// The client's GameConfig.GOLD_ID and DIAMOND_ID: the currencies, held as items.
		public const uint GOLD_ID = DRALEBEX.GameConfig.GOLD_ID;
		public const uint DIAMOND_ID = DRALEBEX.GameConfig.DIAMOND_ID;
		// The other currencies of the role's basic info (GameConfig's REEL_ID, RUNE_MONEY, SLIVER_KEY, GOLD_KEY,
		// ENERGY, ESSENCE and UNIVERSE_TOKEN), held as items too.
		public const uint COUPON_ID = DRALEBEX.GameConfig.REEL_ID;
		public const uint RUNE_CHIP_ID = DRALEBEX.GameConfig.RUNE_MONEY;
		public const uint SILVER_KEY_ID = DRALEBEX.GameConfig.SLIVER_KEY;
		public const uint GOLD_KEY_ID = DRALEBEX.GameConfig.GOLD_KEY;
		public const uint ENERGY_ID = DRALEBEX.GameConfig.ENERGY;
		public const uint ESSENCE_ID = DRALEBEX.GameConfig.ESSENCE;
		public const uint UNIVERSE_TOKEN_ID = DRALEBEX.GameConfig.UNIVERSE_TOKEN;
		// The rename card (the player info's change-name view counts it).
		public const uint RENAME_CARD_ID = (uint)ESpecialItemID.ITEM_ID_NAME_CHANGE_CARD;

		public ulong Uid;
		public uint AccountType;
		// The login account (with AccountType) that names this account.
		public string Login = string.Empty;
		public uint ImageId;
		public string Name = string.Empty;
		public bool NameSet;
		public int Gender;
		// The session id (sid) that names this player on the match and battle connections; it fits the
		// client's signed 16-bit head field (MatchCmdHead.sid), so it stays under 32768.
		public ushort Sid;
		public int RankScore = 1000;
		// Set once the week's rank rewards are taken; a new role has none owed.
		public bool WeekRewardsReceived = true;
		// The match zone the player chose (0: none yet), the saved settings and the tutorial step.
		public uint Zone;
		public readonly Dictionary<uint, uint> Settings = new Dictionary<uint, uint>();
		public int NoviceGuide;
		public readonly ItemCounts Items = new ItemCounts();
		public readonly List<uint> Heroes = new List<uint>();
		// The skins got (X_Skin ids, beside each hero's own first skin) and when, and the skin each hero wears (none: its first).
		public readonly Dictionary<uint, uint> Skins = new Dictionary<uint, uint>();
		public readonly Dictionary<uint, uint> SkinInUse = new Dictionary<uint, uint>();
		// When the account was made: the time its starting heroes were got.
		public readonly uint Created = (uint)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		public readonly List<PbMail> Mail = new List<PbMail>();
		// The rune levels and tokens of each profession (1-4) and colour (1-3), at [profession - 1, colour - 1].
		public readonly uint[,] RuneLevels = new uint[4, 3];
		public readonly int[,] RuneTokens = new int[4, 3];
		// Friends by uid, and the invitations other players sent to this one.
		public readonly List<ulong> Friends = new List<ulong>();
		public readonly List<PbSocialInvitation> Invitations = new List<PbSocialInvitation>();
		// Today's daily missions (the table's first two, not started).
		public readonly List<PbRoleNewMission> DailyMissions = new List<PbRoleNewMission>();
		// The achievements (X_Mission's achievement rows), each at its state and progress.
		public readonly List<PbRoleMission> Achievements = new List<PbRoleMission>();
		// The records of the matches it finished, as the player info's history lists them.
		public readonly List<PbGameRecord> GameRecords = new List<PbGameRecord>();
		// The team it is in: its members' uids, the leader first (one list shared by the members); null in none.
		public List<ulong> Team;
		// The free hero draw: the X_FreeHero rows won and when the next draw is free (0: now).
		public readonly List<uint> FreeHeroGot = new List<uint>();
		public uint FreeHeroNext;
		// The raffle: the group drawn from, its X_RaffleItem rows won and when the next draw is free (0: now).
		public int RaffleGroup;
		public readonly List<uint> RaffleGot = new List<uint>();
		public uint RaffleNext;
		// The battle pass: the level reached, and the levels (X_BattlePassLevelUpReward ids) whose free reward was taken.
		public int PassLevel = 1;
		public readonly List<int> PassRewardsTaken = new List<int>();
		// The lucky wheel's turns on the day that starts at LuckyWheelDay (UTC).
		public int LuckyWheelTimes;
		public uint LuckyWheelDay;
		// The mystery shop: its goods on offer (X_MysteryMall ids), how many of each were bought, the refreshes asked for
		// and when it next refreshes by itself (0: now).
		public readonly List<int> MysteryMall = new List<int>();
		public readonly Dictionary<int, int> MysteryBought = new Dictionary<int, int>();
		public uint MysteryRefreshes;
		public uint MysteryNext;
		// The recharges paid (X_Recharge ids, one a purchase).
		public readonly List<uint> Recharges = new List<uint>();
		// Lines sent to this player while it was offline.
		public readonly List<ClientPushChat> OfflineChat = new List<ClientPushChat>();
		public ZoneSession Session;
		public Match Match;

		public Account(ulong uid)
		{
			Uid = uid;
			Sid = (ushort)(uid % 30000 + 1);
			Items[GOLD_ID] = 1000;
			Items[DIAMOND_ID] = 100;
			Items[UNIVERSE_TOKEN_ID] = 100;
			// A few silver keys, the price of a mystery box draw and of a silver chest.
			Items[SILVER_KEY_ID] = 3;
			// A new player starts with the first two heroes of X_Hero.
			Heroes.Add(1001);
			Heroes.Add(1002);
			// The mails of X_Mail sent now, by their texts' ids, with their attachments.
			foreach (MailRow row in Sheet.Read<MailRow>("X_Mail").FindAll(r => System.DateTime.Parse(r.begin_time_dt) <= System.DateTime.Now && System.DateTime.Now <= System.DateTime.Parse(r.end_time_dt)))
			{
				PbMail mail = new PbMail();
				mail.id = (uint)row.id;
				mail.mail_type = (uint)row.type;
				mail.title_id = (uint)row.title;
				mail.content_id = (uint)row.content;
				mail.send_time = Created;
				mail.attach_list.AddRange(RowItems(row.attach_item_id, row.attach_item_cnt));
				Mail.Add(mail);
			}
			// Each may be swapped once for another row of the table.
			for (int slot = 1; slot <= 2; slot++)
			{
				PbRoleNewMission mission = new PbRoleNewMission();
				mission.slot_id = slot;
				mission.conf_id = slot;
				mission.refresh_cnt = 1;
				DailyMissions.Add(mission);
			}
			foreach (MissionRow row in Sheet.Read<MissionRow>("X_Mission").FindAll(r => r.id / 200000 == (int)EMissionType.E_MISSION_ACHIEVEMENT))
			{
				PbRoleMission achievement = new PbRoleMission();
				achievement.id = (uint)row.id;
				Achievements.Add(achievement);
			}
		}

		/// <summary>
		/// The items of a row's id and count columns (a 0 in either is an empty place).
		/// </summary>
		public static List<PbItem> RowItems(List<int> ids, List<int> counts)
		{
			List<PbItem> items = new List<PbItem>();
			for (int i = 0; i < ids.Count && i < counts.Count; i++)
			{
				if (ids[i] == 0 || counts[i] == 0)
					continue;
				PbItem item = new PbItem();
				item.id = (uint)ids[i];
				item.count = counts[i];
				items.Add(item);
			}
			return items;
		}

		/// <summary>
		/// Takes the items (currencies too, held as items).
		/// </summary>
		public void Give(List<PbItem> items)
		{
			foreach (PbItem item in items)
				Items[item.id] = Count(item.id) + item.count;
		}

		public int Count(uint itemId)
		{
			int n;
			Items.TryGetValue(itemId, out n);
			return n;
		}

		public PbRoleIconInfo Icon()
		{
			PbRoleIconInfo icon = new PbRoleIconInfo();
			icon.uid = Uid;
			icon.name = Name;
			icon.gender = Gender;
			icon.image_id = ImageId;
			icon.level = 1;
			icon.is_online = Session != null;
			icon.zone = Zone;
			return icon;
		}
	}
}
