// Stand-in for the game's server: one zone (lobby) connection. Each request is answered from the request and the account's state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using ProtoBuf;
using proto;

namespace GameServer
{
	public partial class ZoneSession
	{
		// Error codes of the stand-in's replies.
		public const int ERR_NO_ACCOUNT = -1;
		public const int ERR_NAME_TAKEN = -2;
		public const int ERR_NOT_ENOUGH = -3;
		public const int ERR_UNPAID = -4;
		public const int ERR_IN_MATCH = -5;
		public const int ERR_NO_ZONE = -6;
		public const int ERR_NO_SUCH = -7;

		readonly Server mServer;
		readonly TcpClient mClient;
		readonly NetworkStream mStream;
		public Account Account;

		public ZoneSession(Server server, TcpClient client)
		{
			mServer = server;
			mClient = client;
			mStream = client.GetStream();
		}

		public void Run()
		{
			uint cmd;
			byte[] body;
			while (Wire.ReadZone(mStream, out cmd, out body))
			{
				lock (mServer.Gate)
				{
					try
					{
						Handle(cmd, body);
					}
					catch (Exception e)
					{
						Server.Log("zone " + cmd + ": " + e.Message);
					}
				}
			}
			lock (mServer.Gate)
			{
				Close();
			}
		}

		public void Send(uint cmd, IExtensible msg)
		{
			Wire.Send(mStream, Wire.ZoneFrame(cmd, Account != null ? Account.Uid : 0, Wire.Encode(msg)));
		}

		public void Close()
		{
			mServer.Sessions.Remove(this);
			if (Account != null && Account.Session == this)
				Account.Session = null;
			mClient.Close();
		}

		static Ret Ok()
		{
			Ret r = new Ret();
			r.ret = 0;
			return r;
		}

		static Ret Error(int code, string msg)
		{
			Ret r = new Ret();
			r.ret = code;
			r.msg = msg;
			return r;
		}

		static uint Now()
		{
			return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		void Handle(uint cmd, byte[] body)
		{
			switch (cmd)
			{
				case E_NetZoneCmd.ACCOUNT_CREATE_TOURIST_ACCOUNT_REQ: CreateTourist(Wire.Decode<AccountCreateTouristAccountReq>(body)); break;
				case E_NetZoneCmd.ACCOUNT_GET_UID_BY_ACCOUNT_REQ: GetUid(Wire.Decode<AccountGetUidByAccountReq>(body)); break;
				case E_NetZoneCmd.ACCOUNT_CREATE_UID_BY_ACCOUNT_REQ: CreateUid(Wire.Decode<AccountCreateUidByAccountReq>(body)); break;
				case E_NetZoneCmd.MAIN_LOGIN_REQ: Login(Wire.Decode<LoginReq>(body)); break;
				case E_NetZoneCmd.MAIN_HEARTBEAT_REQ: HeartBeat(Wire.Decode<HeartBeatReq>(body)); break;
				case E_NetZoneCmd.GET_MALL_CONF_LIST_REQ:
					{
						ClientGetMallConfListRsp rsp = new ClientGetMallConfListRsp();
						rsp.ret = Ok();
						rsp.mall_conf_list.AddRange(Sheet.Read<dataconfig.x_mall_conf>("X_Mall"));
						Send(E_NetZoneCmd.GET_MALL_CONF_LIST_RSP, rsp);
					}
					break;
				case E_NetZoneCmd.MYSTERYBOX_GET_CONF_REQ:
					{
						MysteryBoxGetConfRsp rsp = new MysteryBoxGetConfRsp();
						rsp.ret = Ok();
						rsp.confs.AddRange(Sheet.Read<dataconfig.x_mysterybox_conf>("X_MysteryBox"));
						Send(E_NetZoneCmd.MYSTERYBOX_GET_CONF_RSP, rsp);
					}
					break;
				case E_NetZoneCmd.MAIN_GET_FLOW_MODE2_CONF_LIST_REQ:
					{
						// The mode select's entrances: each open mode of X_GameMode, in order, holds a slot of its own.
						ClientGetFlowMode2ConfListRsp rsp = new ClientGetFlowMode2ConfListRsp();
						rsp.ret = Ok();
						foreach (GameModeRow row in Sheet.Read<GameModeRow>("X_GameMode").FindAll(r => r.is_open == 1))
						{
							dataconfig.x_flowmode2_conf slot = new dataconfig.x_flowmode2_conf();
							slot.id = rsp.items.Count + 1;
							slot.mode_list.Add(row.id);
							rsp.items.Add(slot);
						}
						Send(E_NetZoneCmd.MAIN_GET_FLOW_MODE2_CONF_LIST_RSP, rsp);
					}
					break;
				case E_NetZoneCmd.GET_RANK_INFO_REQ: Rank(Wire.Decode<GetRankInfoReq>(body)); break;
				case E_NetZoneCmd.TEAM_MATCH_INVITE_REQ: TeamInvite(Wire.Decode<TeamMatchInviteReq>(body)); break;
				case E_NetZoneCmd.TEAM_MATCH_ACCEPT_INVITE_REQ: TeamAccept(Wire.Decode<TeamMatchAcceptInviteReq>(body)); break;
				case E_NetZoneCmd.TEAM_MATCH_KICKOUT_REQ:
					{
						// The leader takes a member out; every member, the one taken out too, hears the team left.
						ulong uid = Wire.Decode<TeamMatchKickoutReq>(body).kickout_uid;
						TeamMatchKickoutRsp rsp = new TeamMatchKickoutRsp();
						bool ok = Account != null && Account.Team != null && Account.Team[0] == Account.Uid && uid != Account.Uid && Account.Team.Contains(uid);
						rsp.ret = ok ? Ok() : Error(ERR_NO_SUCH, "no such member");
						Send(E_NetZoneCmd.TEAM_MATCH_KICKOUT_RSP, rsp);
						if (ok)
							LeaveTeam(mServer.Accounts.ByUid(uid), uid);
					}
					break;
				case E_NetZoneCmd.TEAM_MATCH_QUIT_REQ:
					{
						// A member leaves; the others hear the team left.
						TeamMatchQuitRsp rsp = new TeamMatchQuitRsp();
						rsp.ret = Account != null && Account.Team != null ? Ok() : Error(ERR_NO_SUCH, "in no team");
						Send(E_NetZoneCmd.TEAM_MATCH_QUIT_RSP, rsp);
						if (Account != null && Account.Team != null)
							LeaveTeam(Account, Account.Uid);
					}
					break;
				case E_NetZoneCmd.TEAM_MATCH_CANCEL_REQ:
				case E_NetZoneCmd.TEAM_MATCH_RESET_REQ:
					{
						// The leader breaks the team up (cancel: the members hear an empty team; reset: the leader alone).
						bool ok = Account != null && Account.Team != null && Account.Team[0] == Account.Uid;
						Ret ret = ok || (Account != null && Account.Team == null) ? Ok() : Error(ERR_NO_SUCH, "not the leader");
						if (ok)
						{
							List<ulong> team = Account.Team;
							foreach (ulong uid in team.ToArray())
							{
								Account member = mServer.Accounts.ByUid(uid);
								if (member != null)
									member.Team = null;
								if (member != null && member != Account)
									NotifyTeam(member, Account.Uid, new List<ulong>());
							}
						}
						if (cmd == E_NetZoneCmd.TEAM_MATCH_CANCEL_REQ)
						{
							TeamMatchCancelRsp rsp = new TeamMatchCancelRsp();
							rsp.ret = ret;
							Send(E_NetZoneCmd.TEAM_MATCH_CANCEL_RSP, rsp);
						}
						else
						{
							TeamMatchResetRsp rsp = new TeamMatchResetRsp();
							rsp.ret = ret;
							Send(E_NetZoneCmd.TEAM_MATCH_RESET_RSP, rsp);
						}
					}
					break;
				case E_NetZoneCmd.GET_GAME_RECORD_BY_UNIVERSAL_ID_REQ:
					{
						// A finished match of the server's, by its universal id.
						ulong id = Wire.Decode<GetGameRecordByUniversalIDReq>(body).universal_id;
						Match m = mServer.Matches.Find(x => x.UniversalId == id && x.Ended);
						GetGameRecordByUniversalIDRsp rsp = new GetGameRecordByUniversalIDRsp();
						rsp.ret = m != null ? Ok() : Error(ERR_NO_SUCH, "no such game");
						rsp.game_data = m != null ? m.RecordData() : new RecordGameData();
						Send(E_NetZoneCmd.GET_GAME_RECORD_BY_UNIVERSAL_ID_RSP, rsp);
					}
					break;
				case E_NetZoneCmd.MATCH_GAME_GET_PING_SVR_REQ: PingServers(); break;
				case E_NetZoneCmd.MAIL_GET_MAIL_LIST_REQ: MailList(); break;
				case E_NetZoneCmd.READ_MAIL_REQ: ReadMail(Wire.Decode<ReadMailReq>(body)); break;
				case E_NetZoneCmd.GET_MAIL_ATTACH_REQ: MailAttach(Wire.Decode<MailAttachReq>(body)); break;
				case E_NetZoneCmd.DEL_MAIL_REQ: DelMail(Wire.Decode<DelMailReq>(body)); break;
				case E_NetZoneCmd.LUA_REQ: Lua(Wire.Decode<proto_lua.LuaReq>(body)); break;
				case E_NetZoneCmd.SET_NAME_REQ: SetName(Wire.Decode<SetNameReq>(body)); break;
				case E_NetZoneCmd.SET_IMAGE_REQ:
					{
						SetImageReq req = Wire.Decode<SetImageReq>(body);
						SetImageRsp rsp = new SetImageRsp();
						rsp.ret = Account != null ? Ok() : Error(ERR_NO_ACCOUNT, "not logged in");
						if (Account != null)
							Account.ImageId = req.image_id;
						Send(E_NetZoneCmd.SET_IMAGE_RSP, rsp);
					}
					break;
				case E_NetZoneCmd.GET_MY_ACCOUNTS_REQ:
					{
						// The accounts this role signs in with: only the one it was made with (nothing else is bound here).
						GetMyAccountsRsp rsp = new GetMyAccountsRsp();
						rsp.ret = Account != null ? Ok() : Error(ERR_NO_ACCOUNT, "not logged in");
						if (Account != null)
						{
							AccountKey key = new AccountKey();
							key.account_type = Account.AccountType;
							key.account_id = Account.Login;
							rsp.account_keys.Add(key);
						}
						Send(E_NetZoneCmd.GET_MY_ACCOUNTS_RSP, rsp);
					}
					break;
				case E_NetZoneCmd.QUERY_NAME_DUPLICATION_REQ: QueryNames(Wire.Decode<QueryNameDuplicationReq>(body)); break;
				case E_NetZoneCmd.MALL_BUY_REQ: MallBuy(Wire.Decode<MallBuyReq>(body)); break;
				case E_NetZoneCmd.MAIN_HERO_USE_SKIN_REQ: HeroUseSkin(Wire.Decode<HeroUseSkinReq>(body)); break;
				case E_NetZoneCmd.MYSTERY_MALL_REFRESH_REQ: MysteryMallRefresh(); break;
				case E_NetZoneCmd.MYSTERY_MALL_BUY_REQ: MysteryMallBuy(Wire.Decode<MysteryMallBuyReq>(body)); break;
				case E_NetZoneCmd.MYSTERYBOX_LUCKY_DRAW_REQ: MysteryDraw(Wire.Decode<MysteryBoxLuckyDrawReq>(body)); break;
				case E_NetZoneCmd.MAIN_DRAW_LUCKY_WHEEL_REQ: LuckyWheel(Wire.Decode<DrawLuckyWheelReq>(body)); break;
				case E_NetZoneCmd.DRAW_FREE_HERO_REQ: FreeHeroDraw(); break;
				case E_NetZoneCmd.MAIN_DRAW_RAFFLE_ITEM_REQ: RaffleDraw(Wire.Decode<DrawRaffleItemReq>(body)); break;
				case E_NetZoneCmd.MAIN_GET_BATTLE_CARD_REWARDS_REQ: BattlePassReward(Wire.Decode<GetBattleCardRewardsReq>(body)); break;
				case E_NetZoneCmd.INVENTORY_USE_REQ: UseItem(Wire.Decode<InventoryUseReq>(body)); break;
				case E_NetZoneCmd.MISSION_REDEEM_REWARD_REQ: AchievementClaim(Wire.Decode<MissionRedeemRewardReq>(body)); break;
				case E_NetZoneCmd.MAIN_DAILY_MISSION_REDEEM_REWARD_REQ: DailyClaim(Wire.Decode<DailyMissionRedeemRewardReq>(body)); break;
				case E_NetZoneCmd.MAIN_DAILY_MISSION_REFRESH_REQ: DailySwap(Wire.Decode<DailyMissionRefreshReq>(body)); break;
				case E_NetZoneCmd.RUNE_V3_LEVEL_UP_REQ: RuneLevelUp(Wire.Decode<RuneV3LevelUpReq>(body)); break;
				case E_NetZoneCmd.CHAT_REQ: Chat(Wire.Decode<ChatReq>(body)); break;
				case E_NetZoneCmd.CHAT_GET_OFFLINE_MSG_REQ:
					{
						ChatGetOfflineMsgRsp rsp = new ChatGetOfflineMsgRsp();
						rsp.ret = Account != null ? Ok() : Error(ERR_NO_ACCOUNT, "not logged in");
						rsp.chat_info = new PbChatInfo();
						if (Account != null)
						{
							rsp.chat_info.chat_list.AddRange(Account.OfflineChat);
							Account.OfflineChat.Clear();
						}
						Send(E_NetZoneCmd.CHAT_GET_OFFLINE_MSG_RSP, rsp);
					}
					break;
				case E_NetZoneCmd.CHAT_GET_TYPEALL_MSG_REQ:
					{
						ChatGetTypeAllMsgRsp rsp = new ChatGetTypeAllMsgRsp();
						rsp.ret = Ok();
						rsp.msg_list.AddRange(mServer.ChatLog);
						Send(E_NetZoneCmd.CHAT_GET_TYPEALL_MSG_RSP, rsp);
					}
					break;
				case E_NetZoneCmd.MAIN_MATCH_REQ: MatchRequest(); break;
				case E_NetZoneCmd.MAIN_SET_USER_ZONE_REQ: SetZone(Wire.Decode<SetUserZoneReq>(body)); break;
				case E_NetZoneCmd.MAIN_SETTING_REQ:
					// Kept for the next login's setting_info; the client expects no reply.
					foreach (Setting setting in Wire.Decode<SettingReq>(body).setting_list)
						if (Account != null) Account.Settings[setting.id] = (uint)setting.value;
					break;
				case E_NetZoneCmd.SET_NOVICE_GUIDE_REQ:
					if (Account != null) Account.NoviceGuide = Wire.Decode<SetNoviceGuideReq>(body).novice_guide;
					break;
				case E_NetZoneCmd.MAIN_CLIENT_GET_TIPS_URL_LIST_REQ:
					{
						// No news pages are kept here: the tips list is empty.
						ClientGetTipsUrlListRsp rsp = new ClientGetTipsUrlListRsp();
						rsp.ret = Ok();
						Send(E_NetZoneCmd.MAIN_CLIENT_GET_TIPS_URL_LIST_RSP, rsp);
					}
					break;
				case E_NetZoneCmd.MATCH_CHECK_MATCHING_REQ:
					{
						MatchCheckMatchingRsp rsp = new MatchCheckMatchingRsp();
						rsp.ret = Ok();
						rsp.is_matching = Account != null && Account.Match != null && !Account.Match.Ended;
						Send(E_NetZoneCmd.MATCH_CHECK_MATCHING_RSP, rsp);
					}
					break;
				case E_NetZoneCmd.GET_SOCIAL_INFO_REQ: SocialInfo(); break;
				case E_NetZoneCmd.ADD_FRIEND_REQ: AddFriend(Wire.Decode<AddFriendReq>(body)); break;
				case E_NetZoneCmd.CONFIRM_FRIEND_REQ: ConfirmFriend(Wire.Decode<ConfirmFriendReq>(body)); break;
				case E_NetZoneCmd.SEARCH_ROLE_REQ: SearchRole(Wire.Decode<SearchRoleReq>(body)); break;
				case E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ: Icons(Wire.Decode<InfoRoleIconInfoMGetReq>(body)); break;
				// Payments: nothing is charged here, so every other payment answers unpaid.
				case E_NetZoneCmd.PAY_REDEEM_FIRST_PAY_REWARD_REQ:
					{
						PayRedeemFirstPayRewardRsp rsp = new PayRedeemFirstPayRewardRsp();
						rsp.ret = Error(ERR_UNPAID, "unpaid");
						Send(E_NetZoneCmd.PAY_REDEEM_FIRST_PAY_REWARD_RSP, rsp);
					}
					break;
				case E_NetZoneCmd.IOS_PAY_REQ:
					{
						IosPayRsp rsp = new IosPayRsp();
						rsp.ret = Error(ERR_UNPAID, "unpaid");
						Send(E_NetZoneCmd.IOS_PAY_RSP, rsp);
					}
					break;
				case E_NetZoneCmd.ANDROID_PAY_REQ: AndroidPay(Wire.Decode<AndroidPayReq>(body)); break;
				case E_NetZoneCmd.CLIENT_CRITICAL_LOG: ClientLog(Wire.Decode<ClientCriticalLog>(body)); break;
				case E_NetZoneCmd.STEAM_PAY_REQ:
					{
						SteamPayRsp rsp = new SteamPayRsp();
						rsp.ret = Error(ERR_UNPAID, "unpaid");
						Send(E_NetZoneCmd.STEAM_PAY_RSP, rsp);
					}
					break;
				default:
					Server.Log("zone: no answer for command " + cmd);
					break;
			}
		}

		void CreateTourist(AccountCreateTouristAccountReq req)
		{
			string account = "tourist-" + (string.IsNullOrEmpty(req.device_id) ? Guid.NewGuid().ToString("N") : req.device_id);
			uint type = (uint)EAccountType.AT_TOURIST;
			Account a = mServer.Accounts.ByLogin(type, account) ?? mServer.Accounts.Create(type, account);
			AccountCreateTouristAccountRsp rsp = new AccountCreateTouristAccountRsp();
			rsp.ret = Ok();
			rsp.account = account;
			rsp.uid = a.Uid;
			Send(E_NetZoneCmd.ACCOUNT_CREATE_TOURIST_ACCOUNT_RSP, rsp);
		}

		void GetUid(AccountGetUidByAccountReq req)
		{
			AuthAccount auth = req.auth_account ?? new AuthAccount();
			Account a = mServer.Accounts.ByLogin(auth.account_type, auth.account ?? string.Empty);
			AccountGetUidByAccountRsp rsp = new AccountGetUidByAccountRsp();
			rsp.ret = Ok();
			rsp.account = auth.account;
			rsp.account_type = auth.account_type;
			rsp.uid = a != null ? a.Uid : 0;
			Send(E_NetZoneCmd.ACCOUNT_GET_UID_BY_ACCOUNT_RSP, rsp);
		}

		void CreateUid(AccountCreateUidByAccountReq req)
		{
			AuthAccount auth = req.auth_account ?? new AuthAccount();
			string account = auth.account ?? string.Empty;
			Account a = mServer.Accounts.ByLogin(auth.account_type, account) ?? mServer.Accounts.Create(auth.account_type, account);
			AccountCreateUidByAccountRsp rsp = new AccountCreateUidByAccountRsp();
			rsp.ret = Ok();
			rsp.account = account;
			rsp.account_type = auth.account_type;
			rsp.uid = a.Uid;
			Send(E_NetZoneCmd.ACCOUNT_CREATE_UID_BY_ACCOUNT_RSP, rsp);
		}

		/// <summary>
		/// The account is named by its uid (account_id) or by its login account (auth_account).
		/// </summary>
		void Login(LoginReq req)
		{
			Account a = null;
			ulong uid;
			if (ulong.TryParse(req.account_id, out uid))
				a = mServer.Accounts.ByUid(uid);
			if (a == null && req.auth_account != null)
				a = mServer.Accounts.ByLogin(req.auth_account.account_type, req.auth_account.account ?? string.Empty);
			if (a == null)
				a = mServer.Accounts.ByLogin(req.account_type, req.account_id ?? string.Empty);
			LoginRsp rsp = new LoginRsp();
			if (a == null)
			{
				rsp.ret = Error(ERR_NO_ACCOUNT, "no such account");
				Send(E_NetZoneCmd.MAIN_LOGIN_RSP, rsp);
				return;
			}
			if (a.Session != null && a.Session != this)
				a.Session.Account = null;
			a.Session = this;
			Account = a;
			rsp.ret = Ok();
			rsp.role_info = Role(a);
			rsp.time_now = Now();
			rsp.world_name = "local";
			rsp.app_version = mServer.AppVersion;
			rsp.current_rank_season = 1;
			rsp.next_update_rank_season_time = Now() + 7 * 24 * 3600;
			Send(E_NetZoneCmd.MAIN_LOGIN_RSP, rsp);
		}

		PbRoleInfo Role(Account a)
		{
			PbRoleInfo role = new PbRoleInfo();
			role.register_info = new PbRoleRegisterInfo();
			role.register_info.uid = a.Uid;
			role.register_info.account_type = a.AccountType;
			role.desc_info = new PbRoleDescInfo();
			role.desc_info.name = a.Name;
			role.desc_info.gender = (uint)a.Gender;
			role.desc_info.name_already_set = a.NameSet;
			role.desc_info.zone = a.Zone;
			role.desc_info.image_id = a.ImageId;
			role.basic_info = new PbRoleBasicInfo();
			role.basic_info.gold = a.Count(Account.GOLD_ID);
			role.basic_info.diamond = a.Count(Account.DIAMOND_ID);
			role.basic_info.coupon = a.Count(Account.COUPON_ID);
			role.basic_info.rune_chip = a.Count(Account.RUNE_CHIP_ID);
			role.basic_info.silver_key = a.Count(Account.SILVER_KEY_ID);
			role.basic_info.gold_key = a.Count(Account.GOLD_KEY_ID);
			role.basic_info.energy = a.Count(Account.ENERGY_ID);
			role.basic_info.essence = a.Count(Account.ESSENCE_ID);
			role.basic_info.universal_runes_token = a.Count(Account.UNIVERSE_TOKEN_ID);
			role.basic_info.level = 1;
			role.hero_info = new PbRoleHeroInfo();
			foreach (uint id in a.Heroes)
			{
				PbHero h = new PbHero();
				h.id = id;
				h.get_time = a.Created;
				// The hero's cards (X_Card) that come with it, got with the hero.
				foreach (CardRow row in Sheet.Read<CardRow>("X_Card").FindAll(r => r.hero_id == id && r.auto_get == 1))
				{
					PbCard c = new PbCard();
					c.id = (uint)row.id;
					c.get_time = a.Created;
					h.card_list.Add(c);
				}
				role.hero_info.hero_list.Add(h);
			}
			role.inventory_info = new PbRoleInventoryInfo();
			foreach (KeyValuePair<uint, int> item in a.Items)
			{
				PbItem i = new PbItem();
				i.id = item.Key;
				i.count = item.Value;
				role.inventory_info.item_list.Add(i);
			}
			role.extended_info = new PbRoleExtendedInfo();
			role.extended_info.novice_guide = a.NoviceGuide;
			role.setting_info = new PbRoleSettingInfo();
			foreach (KeyValuePair<uint, uint> setting in a.Settings)
			{
				PbSetting s = new PbSetting();
				s.id = setting.Key;
				s.value = setting.Value;
				role.setting_info.setting_list.Add(s);
			}
			role.rank_info = new PbRoleRankInfo();
			role.rank_info.has_already_received_week_rewards = a.WeekRewardsReceived;
			role.daily_mission_info = new PbRoleDailyMissionInfo();
			role.daily_mission_info.mission_list.AddRange(a.DailyMissions);
			// The achievements; the red point's bit 0 while one's reward waits.
			role.mission_info = new PbRoleMissionInfo();
			role.mission_info.achievement_list.AddRange(a.Achievements);
			role.mission_info.achievement_red_point = a.Achievements.Exists(m => m.state == (uint)PbRoleMission.State.MissionStat_Accomplished) ? 1 : 0;
			role.game_info = new PbRoleGameInfo();
			role.game_info.cur_game = new PbGameCurGame();
			role.game_info.cur_game.sid = a.Sid;
			role.game_info.game_record_list.AddRange(a.GameRecords);
			// The match server, where a client that lost its links asks after its match (no running match: none there);
			// a match still running (begin_time set) makes the client reconnect to it.
			role.game_info.cur_game.ip = "127.0.0.1";
			role.game_info.cur_game.port = (uint)mServer.MatchPort;
			if (a.Match != null && !a.Match.Ended)
				a.Match.FillCurGame(role.game_info.cur_game);
			// Every other part of the role is sent empty (no missions or buffs yet).
			FillEmpty(role, 0);
			// The battle pass season open now (X_BattlePass), at its first level.
			BattlePassRow season = Sheet.Read<BattlePassRow>("X_BattlePass").Find(r => DateTime.Parse(r.Date_start_dt) <= DateTime.Now && DateTime.Now <= DateTime.Parse(r.Date_end_dt));
			if (season != null)
			{
				role.activity_info.battle_card.season_id = season.Season_ID;
				role.activity_info.battle_card.level = a.PassLevel;
				// Each level of the season in the sheet's order: its free reward taken (1) or not (0); no premium pass.
				foreach (BattlePassRewardRow row in Sheet.Read<BattlePassRewardRow>("X_BattlePassLevelUpReward").FindAll(r => r.Season_Id == season.Season_ID))
				{
					role.activity_info.battle_card.plain_rewards_state.Add(a.PassRewardsTaken.Contains(row.Id) ? 1 : 0);
					role.activity_info.battle_card.specially_rewards_state.Add(0);
				}
				FillChallenges(role.activity_info.battle_card, a);
			}
			// The mystery box's next draw: its group and price, as the price sheet gives them.
			MysteryBoxPriceRow draw = Sheet.Read<MysteryBoxPriceRow>("X_MysteryBoxPrice").Find(r => r.times == 1);
			if (draw != null)
			{
				role.mall_info.mystery_box_info.group_id = (uint)draw.group_id;
				role.mall_info.mystery_box_info.price = (uint)draw.price;
				role.mall_info.mystery_box_info.price_type = (uint)draw.price_type;
			}
			// The free hero and raffle draws: what was won and when the next draw is free.
			role.mall_info.free_hero_info.got_id_list.AddRange(a.FreeHeroGot);
			role.mall_info.free_hero_info.next_get_time = a.FreeHeroNext;
			role.mall_info.raffle_item_info.current_group_id = a.RaffleGroup;
			role.mall_info.raffle_item_info.got_id_list.AddRange(a.RaffleGot);
			role.mall_info.raffle_item_info.next_get_time = a.RaffleNext;
			// The runes: each profession's colours, at their levels and tokens.
			for (int p = 0; p < 4; p++)
			{
				PbRuneV3ProfessionInfo profession = new PbRuneV3ProfessionInfo();
				for (int c = 0; c < 3; c++)
				{
					PbRuneV3ColorInfo color = new PbRuneV3ColorInfo();
					color.level = a.RuneLevels[p, c];
					color.token = a.RuneTokens[p, c];
					profession.color_list.Add(color);
				}
				role.rune_info.rune_v3_info.profession_list.Add(profession);
			}
			FillStore(role, a);
			return role;
		}

		static void FillEmpty(object message, int depth)
		{
			foreach (PropertyInfo p in message.GetType().GetProperties())
			{
				if (!typeof(IExtensible).IsAssignableFrom(p.PropertyType) || !p.CanWrite || depth > 4)
					continue;
				object part = p.GetValue(message);
				if (part == null)
				{
					part = Activator.CreateInstance(p.PropertyType);
					p.SetValue(message, part);
				}
				FillEmpty(part, depth + 1);
			}
		}

		void HeartBeat(HeartBeatReq req)
		{
			HeartBeatRsp rsp = new HeartBeatRsp();
			rsp.time_ms = req.time_ms;
			rsp.time_now = Now();
			Send(E_NetZoneCmd.MAIN_HEARTBEAT_RSP, rsp);
		}

		void Rank(GetRankInfoReq req)
		{
			List<Account> list = mServer.Accounts.ByRank();
			GetRankInfoRsp rsp = new GetRankInfoRsp();
			rsp.ret = Ok();
			int begin = Math.Max(1, req.begin_rank);
			int end = req.end_rank >= begin ? req.end_rank : begin + 49;
			for (int r = begin; r <= end && r <= list.Count; r++)
				rsp.role_list.Add(list[r - 1].Icon());
			rsp.self_rank = Account != null ? list.IndexOf(Account) + 1 : 0;
			Send(E_NetZoneCmd.GET_RANK_INFO_RSP, rsp);
		}

		void SocialInfo()
		{
			GetSocialInfoRsp rsp = new GetSocialInfoRsp();
			rsp.ret = Account != null ? Ok() : Error(ERR_NO_ACCOUNT, "not logged in");
			rsp.social_info = new PbRoleSocialInfo();
			if (Account != null)
			{
				rsp.social_info.uid = Account.Uid;
				foreach (ulong uid in Account.Friends)
				{
					PbSocialFriend f = new PbSocialFriend();
					f.uid = uid;
					rsp.social_info.friend_list.Add(f);
				}
				rsp.social_info.invitation_list.AddRange(Account.Invitations);
			}
			Send(E_NetZoneCmd.GET_SOCIAL_INFO_RSP, rsp);
		}

		/// <summary>
		/// Invites the player to be a friend (ClientUpdateSocialInfoNotify 12294 tells them); asked of a friend, it ends the friendship.
		/// </summary>
		void AddFriend(AddFriendReq req)
		{
			AddFriendRsp rsp = new AddFriendRsp();
			rsp.friend_uid = req.friend_uid;
			Account other = mServer.Accounts.ByUid(req.friend_uid);
			if (Account == null || other == null || other == Account)
			{
				rsp.ret = Error(ERR_NO_ACCOUNT, "no such player");
				Send(E_NetZoneCmd.ADD_FRIEND_RSP, rsp);
				return;
			}
			rsp.ret = Ok();
			if (Account.Friends.Contains(other.Uid))
			{
				Account.Friends.Remove(other.Uid);
				other.Friends.Remove(Account.Uid);
				rsp.is_del_friend = true;
				Send(E_NetZoneCmd.ADD_FRIEND_RSP, rsp);
				NotifySocial(other, null);
				return;
			}
			Send(E_NetZoneCmd.ADD_FRIEND_RSP, rsp);
			if (!other.Invitations.Exists(i => i.uid == Account.Uid))
			{
				PbSocialInvitation inv = new PbSocialInvitation();
				inv.uid = Account.Uid;
				inv.invite_time = Now();
				other.Invitations.Add(inv);
			}
			NotifySocial(other, Account.Icon());
		}

		/// <summary>
		/// Answers an invitation: accepted, both are friends; refused, the inviter is told (ClientPushFriendRejectNotify 12300).
		/// </summary>
		void ConfirmFriend(ConfirmFriendReq req)
		{
			ConfirmFriendRsp rsp = new ConfirmFriendRsp();
			rsp.is_reject = req.is_reject;
			Account other = mServer.Accounts.ByUid(req.friend_uid);
			if (Account == null || other == null || Account.Invitations.RemoveAll(i => i.uid == req.friend_uid) == 0)
			{
				rsp.ret = Error(ERR_NO_ACCOUNT, "no such invitation");
				Send(E_NetZoneCmd.CONFIRM_FRIEND_RSP, rsp);
				return;
			}
			rsp.ret = Ok();
			if (!req.is_reject)
			{
				if (!Account.Friends.Contains(other.Uid)) Account.Friends.Add(other.Uid);
				if (!other.Friends.Contains(Account.Uid)) other.Friends.Add(Account.Uid);
			}
			Send(E_NetZoneCmd.CONFIRM_FRIEND_RSP, rsp);
			if (req.is_reject)
			{
				if (other.Session != null)
				{
					ClientPushFriendRejectNotify reject = new ClientPushFriendRejectNotify();
					reject.from_name = Account.Name;
					other.Session.Send(E_NetZoneCmd.CLIENT_PUSH_FRIEND_REJECT_NOTIFY, reject);
				}
			}
			else
				NotifySocial(other, null);
		}

		static void NotifySocial(Account to, PbRoleIconInfo newInvitation)
		{
			if (to.Session == null)
				return;
			ClientUpdateSocialInfoNotify notify = new ClientUpdateSocialInfoNotify();
			notify.new_friend_inv = newInvitation;
			to.Session.Send(E_NetZoneCmd.CLIENT_UPDATE_SOCIAL_INFO_NOTIFY, notify);
		}

		/// <summary>
		/// Players whose name holds the text, or whose uid it is; the searcher is left out.
		/// </summary>
		void SearchRole(SearchRoleReq req)
		{
			SearchRoleRsp rsp = new SearchRoleRsp();
			rsp.ret = Ok();
			string text = req.search_string ?? string.Empty;
			foreach (Account a in mServer.Accounts.All)
			{
				if (a != Account && text.Length > 0 && (a.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 || a.Uid.ToString() == text))
					rsp.role_list.Add(a.Icon());
			}
			Send(E_NetZoneCmd.SEARCH_ROLE_RSP, rsp);
		}

		void Icons(InfoRoleIconInfoMGetReq req)
		{
			InfoRoleIconInfoMGetRsp rsp = new InfoRoleIconInfoMGetRsp();
			rsp.ret = Ok();
			rsp.is_account_friend = req.is_account_friend;
			foreach (ulong uid in req.uid_list)
			{
				Account a = mServer.Accounts.ByUid(uid);
				if (a != null)
					rsp.role_list.Add(a.Icon());
			}
			Send(E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_RSP, rsp);
		}

		void SetZone(SetUserZoneReq req)
		{
			SetUserZoneRsp rsp = new SetUserZoneRsp();
			if (!Sheet.Read<ZoneRow>("X_Zone").Exists(r => r.is_open == 1 && r.zone == req.zone))
				rsp.ret = Error(ERR_NO_ZONE, "no such zone");
			else if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else
			{
				Account.Zone = req.zone;
				rsp.ret = Ok();
			}
			rsp.zone = req.zone;
			Send(E_NetZoneCmd.MAIN_SET_USER_ZONE_RSP, rsp);
		}

		void PingServers()
		{
			MatchGameGetPingSvrRsp rsp = new MatchGameGetPingSvrRsp();
			rsp.ret = Ok();
			// Every open zone of X_Zone, all served from this machine; the first is recommended.
			foreach (ZoneRow row in Sheet.Read<ZoneRow>("X_Zone").FindAll(r => r.is_open == 1))
			{
				MatchGameGetPingSvrRsp.GameZoneInfo zone = new MatchGameGetPingSvrRsp.GameZoneInfo();
				zone.zone_id = (uint)row.zone;
				zone.ip = "127.0.0.1";
				zone.port = (uint)mServer.MatchPort;
				zone.name = row.location_desc;
				zone.recommend = rsp.zone_list.Count == 0;
				rsp.zone_list.Add(zone);
			}
			Send(E_NetZoneCmd.MATCH_GAME_GET_PING_SVR_RSP, rsp);
		}

		void MailList()
		{
			GetMailListRsp rsp = new GetMailListRsp();
			rsp.ret = Account != null ? Ok() : Error(ERR_NO_ACCOUNT, "not logged in");
			if (Account != null)
			{
				rsp.mail_list.AddRange(Account.Mail);
				// The texts that the mails name by id.
				rsp.text_conf = new dataconfig.x_text_conf_array();
				foreach (PbMail mail in Account.Mail)
				{
					foreach (uint id in new uint[] { mail.title_id, mail.content_id })
					{
						dataconfig.x_text_conf text = new dataconfig.x_text_conf();
						text.id = (int)id;
						text.language_EN = Sheet.Text((int)id);
						rsp.text_conf.items.Add(text);
					}
				}
			}
			Send(E_NetZoneCmd.MAIL_GET_MAIL_LIST_RSP, rsp);
		}

		void ReadMail(ReadMailReq req)
		{
			ReadMailRsp rsp = new ReadMailRsp();
			rsp.mail_id = req.mail_id;
			PbMail mail = Account == null ? null : Account.Mail.Find(m => m.id == req.mail_id);
			rsp.ret = mail != null ? Ok() : Error(ERR_NO_ACCOUNT, "no such mail");
			if (mail != null)
				mail.is_read = true;
			Send(E_NetZoneCmd.READ_MAIL_RSP, rsp);
		}

		/// <summary>
		/// Gives the attachments of each named mail and drops the mail, as the client drops each one the reply names.
		/// </summary>
		void MailAttach(MailAttachReq req)
		{
			MailAttachRsp rsp = new MailAttachRsp();
			rsp.ret = Account != null ? Ok() : Error(ERR_NO_ACCOUNT, "not logged in");
			if (Account != null)
			{
				foreach (uint id in req.mail_list)
				{
					PbMail mail = Account.Mail.Find(m => m.id == id);
					if (mail == null)
						continue;
					Account.Give(mail.attach_list);
					Account.Mail.Remove(mail);
					rsp.mail_list.Add(id);
				}
			}
			Send(E_NetZoneCmd.GET_MAIL_ATTACH_RSP, rsp);
			SyncRole();
		}

		void DelMail(DelMailReq req)
		{
			DelMailRsp rsp = new DelMailRsp();
			rsp.ret = Account != null ? Ok() : Error(ERR_NO_ACCOUNT, "not logged in");
			if (Account != null)
			{
				foreach (uint id in req.mail_list)
				{
					if (Account.Mail.RemoveAll(m => m.id == id) > 0)
						rsp.mail_list.Add(id);
				}
			}
			Send(E_NetZoneCmd.DEL_MAIL_RSP, rsp);
		}

		/// <summary>
		/// Lua activities: the reply carries the request's sub-command + 1 and an empty body. Asked for the operation
		/// activities' list (16650), the server then sends its one activity (LuaNotify 12301, OperationActivityNotify 16648),
		/// running, its progress the role's finished matches.
		/// </summary>
		void Lua(proto_lua.LuaReq req)
		{
			proto_lua.LuaRsp rsp = new proto_lua.LuaRsp();
			rsp.lua_cmd = req.lua_cmd + 1;
			rsp.data = new byte[0];
			Send(E_NetZoneCmd.LUA_RSP, rsp);
			if (req.lua_cmd != 16650 || Account == null)
				return;
			proto_lua.OperationActivityNotify activities = new proto_lua.OperationActivityNotify();
			proto_lua.OperationActivityNotify.Mission activity = new proto_lua.OperationActivityNotify.Mission();
			activity.id = 1;
			activity.progress = (uint)Account.GameRecords.Count;
			activities.activity_operation.Add(activity);
			proto_lua.LuaNotify notify = new proto_lua.LuaNotify();
			notify.lua_cmd = 16648;
			notify.data = Wire.Encode(activities);
			Send(E_NetZoneCmd.LUA_NOTIFY, notify);
		}

		void SetName(SetNameReq req)
		{
			SetNameRsp rsp = new SetNameRsp();
			if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else if (string.IsNullOrEmpty(req.name) || mServer.Accounts.NameTaken(req.name, Account))
				rsp.ret = Error(ERR_NAME_TAKEN, "name taken");
			else if (Account.NameSet && Account.Count(req.use_coupon ? Account.COUPON_ID : Account.RENAME_CARD_ID) < RenameCost(req.use_coupon))
				rsp.ret = Error(ERR_NOT_ENOUGH, "not enough");
			else
			{
				// A rename (the first name is free) takes a rename card, or the coupons constant 85 names.
				if (Account.NameSet)
					Account.Items[req.use_coupon ? Account.COUPON_ID : Account.RENAME_CARD_ID] -= RenameCost(req.use_coupon);
				Account.Name = req.name;
				Account.Gender = req.gender;
				Account.NameSet = true;
				rsp.ret = Ok();
			}
			Send(E_NetZoneCmd.SET_NAME_RSP, rsp);
			// The role's new name reaches the client's own role info (the team view's own seat reads it).
			if (rsp.ret.ret == 0)
				SyncRole();
		}

		static int RenameCost(bool coupons)
		{
			ConstantValueRow row = Sheet.Read<ConstantValueRow>("X_ConstantValue").Find(r => r.id == 85);
			return coupons && row != null ? int.Parse(row.val) : 1;
		}

		void QueryNames(QueryNameDuplicationReq req)
		{
			QueryNameDuplicationRsp rsp = new QueryNameDuplicationRsp();
			rsp.ret = Ok();
			foreach (string name in req.names)
			{
				rsp.submit_names.Add(name);
				if (!mServer.Accounts.NameTaken(name, Account))
					rsp.valid_names.Add(name);
			}
			Send(E_NetZoneCmd.QUERY_NAME_DUPLICATION_RSP, rsp);
		}

		/// <summary>
		/// Takes consume_item_count of consume_item_id (a currency or an item) and gives item_count of
		/// item_id (a hero to the role's heroes, a skin to its hero).
		/// </summary>
		void MallBuy(MallBuyReq req)
		{
			MallBuyRsp rsp = new MallBuyRsp();
			rsp.mall_conf_id = req.mall_conf_id;
			rsp.item_id = req.item_id;
			rsp.item_count = req.item_count;
			rsp.consume_item_id = req.consume_item_id;
			rsp.consume_item_count = req.consume_item_count;
			if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else if (Account.Count(req.consume_item_id) < req.consume_item_count)
				rsp.ret = Error(ERR_NOT_ENOUGH, "not enough");
			else
			{
				Account.Items[req.consume_item_id] = Account.Count(req.consume_item_id) - req.consume_item_count;
				Give(req.item_id, (int)Math.Max(1u, req.item_count));
				rsp.ret = Ok();
			}
			Send(E_NetZoneCmd.MALL_BUY_RSP, rsp);
			SyncRole();
		}

		/// <summary>
		/// One draw of the group: its price (X_MysteryBoxPrice, one draw) is taken and one prize of the group's rows
		/// (X_MysteryBox), weighted by item_pro, is given.
		/// </summary>
		void MysteryDraw(MysteryBoxLuckyDrawReq req)
		{
			MysteryBoxLuckyDrawRsp rsp = new MysteryBoxLuckyDrawRsp();
			MysteryBoxPriceRow price = Sheet.Read<MysteryBoxPriceRow>("X_MysteryBoxPrice").Find(r => r.times == 1 && r.group_id == req.group_id);
			List<dataconfig.x_mysterybox_conf> prizes = Sheet.Read<dataconfig.x_mysterybox_conf>("X_MysteryBox").FindAll(r => r.group_id == req.group_id);
			if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else if (price == null || prizes.Count == 0)
				rsp.ret = Error(ERR_NO_SUCH, "no such group");
			else if (Account.Count((uint)price.price_type) < price.price)
				rsp.ret = Error(ERR_NOT_ENOUGH, "not enough");
			else
			{
				Account.Items[(uint)price.price_type] = Account.Count((uint)price.price_type) - price.price;
				dataconfig.x_mysterybox_conf prize = Pick(prizes, r => r.item_pro);
				Account.Items[(uint)prize.item_id1] = Account.Count((uint)prize.item_id1) + prize.item_count1;
				PbItem item = new PbItem();
				item.id = (uint)prize.item_id1;
				item.count = prize.item_count1;
				rsp.id_list.Add(item);
				rsp.id_real_list.Add(item);
				rsp.mystery_box_conf_ids.Add(prize.id);
				rsp.ret = Ok();
			}
			Send(E_NetZoneCmd.MYSTERYBOX_LUCKY_DRAW_RSP, rsp);
			SyncRole();
		}

		/// <summary>
		/// One turn of the lucky wheel: the price the request names is taken and one slot of X_LuckyWheelItem, weighted,
		/// is given; drawn_position is that slot's id.
		/// </summary>
		void LuckyWheel(DrawLuckyWheelReq req)
		{
			DrawLuckyWheelRsp rsp = new DrawLuckyWheelRsp();
			List<LuckyWheelItemRow> slots = Sheet.Read<LuckyWheelItemRow>("X_LuckyWheelItem");
			if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else if (slots.Count == 0)
				rsp.ret = Error(ERR_NO_SUCH, "no wheel");
			else if (Account.Count((uint)req.consume_item_id) < req.consume_item_count)
				rsp.ret = Error(ERR_NOT_ENOUGH, "not enough");
			else
			{
				Account.Items[(uint)req.consume_item_id] = Account.Count((uint)req.consume_item_id) - req.consume_item_count;
				CountLuckyWheelTurn();
				LuckyWheelItemRow slot = Pick(slots, r => r.weight);
				Account.Items[(uint)slot.item_id] = Account.Count((uint)slot.item_id) + slot.item_count;
				PbItem item = new PbItem();
				item.id = (uint)slot.item_id;
				item.count = slot.item_count;
				rsp.real_productions.Add(item);
				rsp.drawn_position = slot.id;
				rsp.ret = Ok();
			}
			// The role first: the wheel redraws its price from the turns on hearing the answer.
			SyncRole();
			Send(E_NetZoneCmd.MAIN_DRAW_LUCKY_WHEEL_RSP, rsp);
		}

		/// <summary>
		/// The day's free hero: one X_FreeHero row not yet won, weighted by prop; its hero joins the role's heroes and
		/// the next draw is free the next day (UTC). selected_index is the row's id, as the draw view's slots carry it.
		/// </summary>
		void FreeHeroDraw()
		{
			DrawFreeHeroRsp rsp = new DrawFreeHeroRsp();
			List<FreeHeroRow> left = Sheet.Read<FreeHeroRow>("X_FreeHero").FindAll(r => Account == null || !Account.FreeHeroGot.Contains((uint)r.id));
			if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else if (left.Count == 0)
				rsp.ret = Error(ERR_NO_SUCH, "no free hero left");
			else if (Now() < Account.FreeHeroNext)
				rsp.ret = Error(ERR_NOT_ENOUGH, "not free yet");
			else
			{
				FreeHeroRow row = Pick(left, r => r.prop);
				if (!Account.Heroes.Contains((uint)row.hero_id))
					Account.Heroes.Add((uint)row.hero_id);
				Account.FreeHeroGot.Add((uint)row.id);
				Account.FreeHeroNext = NextDay();
				PbItem hero = new PbItem();
				hero.id = (uint)row.hero_id;
				hero.count = 1;
				rsp.selected_hero = hero;
				rsp.real_get_item_list.Add(hero);
				rsp.selected_index = row.id;
				rsp.is_free_hero_activity_over = left.Count == 1;
				rsp.ret = Ok();
			}
			Send(E_NetZoneCmd.DRAW_FREE_HERO_RSP, rsp);
			SyncRole();
		}

		/// <summary>
		/// The day's raffle draw in the group the request names: one of its X_RaffleItem rows not yet won (a new
		/// group starts with none won), weighted; the next draw is free the next day (UTC). selected_index is the
		/// row's id, as the raffle view's slots carry it.
		/// </summary>
		void RaffleDraw(DrawRaffleItemReq req)
		{
			DrawRaffleItemRsp rsp = new DrawRaffleItemRsp();
			rsp.current_group_id = req.group_id;
			bool newGroup = Account != null && Account.RaffleGroup != req.group_id;
			List<RaffleItemRow> left = Sheet.Read<RaffleItemRow>("X_RaffleItem").FindAll(r => r.group_id == req.group_id && (newGroup || Account == null || !Account.RaffleGot.Contains((uint)r.id)));
			if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else if (left.Count == 0)
				rsp.ret = Error(ERR_NO_SUCH, "no such group");
			else if (Now() < Account.RaffleNext)
				rsp.ret = Error(ERR_NOT_ENOUGH, "not free yet");
			else
			{
				if (newGroup)
				{
					Account.RaffleGroup = req.group_id;
					Account.RaffleGot.Clear();
				}
				RaffleItemRow row = Pick(left, r => r.weight);
				Account.Items[(uint)row.item_id] = Account.Count((uint)row.item_id) + row.item_count;
				Account.RaffleGot.Add((uint)row.id);
				Account.RaffleNext = NextDay();
				PbItem item = new PbItem();
				item.id = (uint)row.item_id;
				item.count = row.item_count;
				rsp.selected_item = item;
				rsp.real_get_item_list.Add(item);
				rsp.selected_index = row.id;
				rsp.is_raffle_item_activity_over = left.Count == 1;
				rsp.ret = Ok();
			}
			Send(E_NetZoneCmd.MAIN_DRAW_RAFFLE_ITEM_RSP, rsp);
			SyncRole();
		}

		/// <summary>
		/// Takes the free reward (reward type 1) of a level of the season the player has reached. The premium track
		/// needs the paid pass, which nobody holds here, and so do the challenges' rewards: both answer no such reward.
		/// </summary>
		void BattlePassReward(GetBattleCardRewardsReq req)
		{
			GetBattleCardRewardsRsp rsp = new GetBattleCardRewardsRsp();
			BattlePassRewardRow row = Sheet.Read<BattlePassRewardRow>("X_BattlePassLevelUpReward").Find(r => r.Season_Id == req.season_id && r.Level == req.conf_id);
			if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else if (req.reward_type != (int)EBattleCardRewardType.BATTLE_CARD_REWARD_TYPE_PLAIN || row == null || row.Normal_RewardType <= 0 || Account.PassRewardsTaken.Contains(row.Id))
				rsp.ret = Error(ERR_NO_SUCH, "no such reward");
			else if (row.Level > Account.PassLevel)
				rsp.ret = Error(ERR_NOT_ENOUGH, "level not reached");
			else
			{
				Account.PassRewardsTaken.Add(row.Id);
				Account.Items[(uint)row.Normal_RewardType] = Account.Count((uint)row.Normal_RewardType) + row.Normal_RewardCount;
				PbItem item = new PbItem();
				item.id = (uint)row.Normal_RewardType;
				item.count = row.Normal_RewardCount;
				rsp.real_rewards.Add(item);
				rsp.ret = Ok();
			}
			Send(E_NetZoneCmd.MAIN_GET_BATTLE_CARD_REWARDS_RSP, rsp);
			SyncRole();
		}

		// The start of the next day (UTC).
		static uint NextDay()
		{
			return (Now() / 86400 + 1) * 86400;
		}

		static readonly Random sRandom = new Random();

		// One of the rows, each as likely as its weight.
		static T Pick<T>(List<T> rows, Func<T, int> weight)
		{
			int total = 0;
			foreach (T row in rows)
				total += Math.Max(0, weight(row));
			int roll = sRandom.Next(Math.Max(1, total));
			foreach (T row in rows)
			{
				roll -= Math.Max(0, weight(row));
				if (roll < 0)
					return row;
			}
			return rows[rows.Count - 1];
		}

		void UseItem(InventoryUseReq req)
		{
			InventoryUseRsp rsp = new InventoryUseRsp();
			rsp.item_id = req.item_id;
			int count = Math.Max(1, req.item_count);
			if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else if (Account.Count(req.item_id) < count)
				rsp.ret = Error(ERR_NOT_ENOUGH, "not enough");
			else
			{
				Account.Items[req.item_id] = Account.Count(req.item_id) - count;
				// A chest gives, for each one opened, its drop.
				ItemRow item = Sheet.Read<ItemRow>("X_Item").Find(r => r.id == req.item_id);
				TreasureChestRow chest = item == null || item.features_type != 1 || item.features_cnt.Count == 0 ? null : Sheet.Read<TreasureChestRow>("X_TreasureChest").Find(r => r.id == item.features_cnt[0]);
				for (int i = 0; chest != null && i < count; i++)
				{
					foreach (PbItem drop in Drop(chest.drop_layer_id))
					{
						Account.Items[drop.id] = Account.Count(drop.id) + drop.count;
						rsp.production_list.Add(drop);
						rsp.real_production_list.Add(drop);
					}
				}
				rsp.ret = Ok();
			}
			Send(E_NetZoneCmd.INVENTORY_USE_RSP, rsp);
			SyncRole();
		}

		/// <summary>
		/// A drop (X_DropLayer): each of its layers gives one item of one of the layer's drop groups (the group
		/// weighted by group_pro, the item of X_DropItem by drop_pro).
		/// </summary>
		static List<PbItem> Drop(int dropLayerId)
		{
			List<PbItem> drops = new List<PbItem>();
			List<DropLayerRow> rows = Sheet.Read<DropLayerRow>("X_DropLayer").FindAll(r => r.drop_layer_id == dropLayerId);
			List<DropItemRow> items = Sheet.Read<DropItemRow>("X_DropItem");
			foreach (IGrouping<int, DropLayerRow> layer in rows.GroupBy(r => r.layer_num))
			{
				DropLayerRow group = Pick(layer.ToList(), r => r.group_pro);
				List<DropItemRow> groupItems = items.FindAll(r => r.drop_group_id == group.drop_group_id);
				if (groupItems.Count == 0)
					continue;
				DropItemRow dropped = Pick(groupItems, r => r.drop_pro);
				PbItem drop = new PbItem();
				drop.id = (uint)dropped.item_id;
				drop.count = dropped.item_num;
				drops.Add(drop);
			}
			return drops;
		}

		/// <summary>
		/// The role as it now stands (ClientSyncUserData 12292), after a request changed it.
		/// </summary>
		public void SyncRole()
		{
			if (Account == null)
				return;
			ClientSyncUserData sync = new ClientSyncUserData();
			sync.role_info = Role(Account);
			Send(E_NetZoneCmd.CLIENT_SYNC_USER_DATA, sync);
		}

		/// <summary>
		/// Raises one colour of a profession by added_level: the levels' token cost (the colour's tokens first, then
		/// the universal tokens) and their currency cost, as the rows of X_RuneV3LevelUp give them.
		/// </summary>
		void RuneLevelUp(RuneV3LevelUpReq req)
		{
			RuneV3LevelUpRsp rsp = new RuneV3LevelUpRsp();
			rsp.profession = req.profession;
			rsp.rune_color = req.rune_color;
			rsp.added_level = req.added_level;
			List<RuneLevelUpRow> rows = Sheet.Read<RuneLevelUpRow>("X_RuneV3LevelUp");
			int p = (int)req.profession - 1, c = (int)req.rune_color - 1;
			if (Account == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
			else if (p < 0 || p >= 4 || c < 0 || c >= 3 || req.added_level < 1 || Account.RuneLevels[p, c] + req.added_level > rows.Count)
				rsp.ret = Error(ERR_NOT_ENOUGH, "no such level");
			else
			{
				int tokens = 0, itemCount = 0;
				for (int l = (int)Account.RuneLevels[p, c]; l < Account.RuneLevels[p, c] + req.added_level; l++)
				{
					tokens += rows[l].level_up_cost;
					itemCount += rows[l].level_up_cost_item_count;
				}
				uint item = (uint)rows[0].level_up_cost_item_id;
				if (Account.RuneTokens[p, c] + Account.Count(Account.UNIVERSE_TOKEN_ID) < tokens || Account.Count(item) < itemCount)
					rsp.ret = Error(ERR_NOT_ENOUGH, "not enough");
				else
				{
					int own = Math.Min(tokens, Account.RuneTokens[p, c]);
					Account.RuneTokens[p, c] -= own;
					Account.Items[Account.UNIVERSE_TOKEN_ID] = Account.Count(Account.UNIVERSE_TOKEN_ID) - (tokens - own);
					Account.Items[item] = Account.Count(item) - itemCount;
					Account.RuneLevels[p, c] += (uint)req.added_level;
					rsp.ret = Ok();
				}
			}
			Send(E_NetZoneCmd.RUNE_V3_LEVEL_UP_RSP, rsp);
			SyncRole();
		}

		/// <summary>
		/// The line (ClientPushChat 12293) goes back to the sender and to the players it names (dist_uid_list; one
		/// offline keeps it for later), or, naming none, to every player online and into the world chat log.
		/// </summary>
		void Chat(ChatReq req)
		{
			ChatRsp rsp = new ChatRsp();
			rsp.ret = Account != null ? Ok() : Error(ERR_NO_ACCOUNT, "not logged in");
			Send(E_NetZoneCmd.CHAT_RSP, rsp);
			if (Account == null)
				return;
			ClientPushChat push = new ClientPushChat();
			push.chat_type = req.chat_type;
			push.msg = req.msg ?? string.Empty;
			push.sender = Account.Icon();
			push.dist_uid_list.AddRange(req.dist_uid_list);
			if (req.dist_uid_list.Count > 0)
			{
				Send(E_NetZoneCmd.CLIENT_PUSH_CHAT, push);
				foreach (ulong uid in req.dist_uid_list)
				{
					Account to = mServer.Accounts.ByUid(uid);
					if (to == null || to == Account)
						continue;
					if (to.Session != null)
						to.Session.Send(E_NetZoneCmd.CLIENT_PUSH_CHAT, push);
					else
						to.OfflineChat.Add(push);
				}
				return;
			}
			PbChatMsg logged = new PbChatMsg();
			logged.chat_type = push.chat_type;
			logged.msg = push.msg;
			logged.sender = push.sender;
			mServer.ChatLog.Add(logged);
			if (mServer.ChatLog.Count > Server.CHAT_LOG_SIZE)
				mServer.ChatLog.RemoveAt(0);
			foreach (ZoneSession s in mServer.Sessions.ToArray())
			{
				if (s.Account != null)
					s.Send(E_NetZoneCmd.CLIENT_PUSH_CHAT, push);
			}
		}

		/// <summary>
		/// Invites a player online to this player's team (made now, with this player as its leader, when it has none): the
		/// invitation (ClientInviteMatchNofify 12295) names the team's leader, mode and size.
		/// </summary>
		void TeamInvite(TeamMatchInviteReq req)
		{
			TeamMatchInviteRsp rsp = new TeamMatchInviteRsp();
			Account friend = mServer.Accounts.ByUid(req.friend_uid);
			if (Account == null || friend == null || friend == Account || friend.Session == null)
				rsp.ret = Error(ERR_NO_ACCOUNT, "no such player online");
			else if (friend.Team != null || (Account.Team != null && Account.Team.Count >= Math.Max(1u, req.team_max_cnt)))
				rsp.ret = Error(ERR_NO_SUCH, "no room");
			else
				rsp.ret = Ok();
			Send(E_NetZoneCmd.TEAM_MATCH_INVITE_RSP, rsp);
			if (rsp.ret.ret != 0)
				return;
			if (Account.Team == null)
				Account.Team = new List<ulong> { Account.Uid };
			ClientInviteMatchNofify n = new ClientInviteMatchNofify();
			n.from_uid = Account.Uid;
			n.game_mode = req.game_mode;
			n.match_group_leader_uid = Account.Team[0];
			n.team_max_cnt = req.team_max_cnt;
			friend.Session.Send(E_NetZoneCmd.CLIENT_INVITE_MATCH_NOTIFY, n);
		}

		/// <summary>
		/// Answers an invitation: accepted, this player joins the leader's team and every other member hears the new
		/// team (ClientTeamMatchJoinNofity 12296); refused, the inviter hears the refusal.
		/// </summary>
		void TeamAccept(TeamMatchAcceptInviteReq req)
		{
			TeamMatchAcceptInviteRsp rsp = new TeamMatchAcceptInviteRsp();
			rsp.is_reject = req.is_reject;
			Account leader = mServer.Accounts.ByUid(req.match_group_leader_uid);
			List<ulong> team = leader != null ? leader.Team : null;
			if (Account == null || team == null || (!req.is_reject && Account.Team != null))
			{
				rsp.ret = Error(ERR_NO_SUCH, "no such team");
				Send(E_NetZoneCmd.TEAM_MATCH_ACCEPT_INVITE_RSP, rsp);
				return;
			}
			rsp.ret = Ok();
			if (req.is_reject)
			{
				Send(E_NetZoneCmd.TEAM_MATCH_ACCEPT_INVITE_RSP, rsp);
				ClientTeamMatchJoinNofity n = new ClientTeamMatchJoinNofity();
				n.from_uid = Account.Uid;
				n.is_reject = true;
				n.reject_msg = req.reject_msg ?? string.Empty;
				n.team_member_list.AddRange(team);
				Account from = mServer.Accounts.ByUid(req.from_uid);
				if (from != null && from.Session != null)
					from.Session.Send(E_NetZoneCmd.CLIENT_TEAM_MATCH_JOIN_NOTIFY, n);
				return;
			}
			team.Add(Account.Uid);
			Account.Team = team;
			rsp.team_member_list.AddRange(team);
			Send(E_NetZoneCmd.TEAM_MATCH_ACCEPT_INVITE_RSP, rsp);
			foreach (ulong uid in team)
			{
				Account member = mServer.Accounts.ByUid(uid);
				if (member != null && member != Account)
					NotifyTeam(member, Account.Uid, team);
			}
		}

		// One leaves the team (a member quitting or taken out): the members left, and one taken out, hear the team as it
		// now is.
		void LeaveTeam(Account who, ulong uid)
		{
			List<ulong> team = Account.Team;
			team.Remove(uid);
			if (who != null)
			{
				who.Team = null;
				if (who != Account)
					NotifyTeam(who, uid, team);
			}
			foreach (ulong left in team)
			{
				Account member = mServer.Accounts.ByUid(left);
				if (member != null)
					NotifyTeam(member, uid, team);
			}
		}

		static void NotifyTeam(Account to, ulong from, List<ulong> team)
		{
			if (to.Session == null)
				return;
			ClientTeamMatchJoinNofity n = new ClientTeamMatchJoinNofity();
			n.from_uid = from;
			n.team_member_list.AddRange(team);
			to.Session.Send(E_NetZoneCmd.CLIENT_TEAM_MATCH_JOIN_NOTIFY, n);
		}

		/// <summary>
		/// Answers GameMatchRsp, then fills a match with this player and robots and sends
		/// ClientGameFindMatchNotify (12288) with the match's address.
		/// </summary>
		void MatchRequest()
		{
			GameMatchRsp rsp = new GameMatchRsp();
			if (Account == null)
			{
				rsp.ret = Error(ERR_NO_ACCOUNT, "not logged in");
				Send(E_NetZoneCmd.MAIN_MATCH_RSP, rsp);
				return;
			}
			if (Account.Match != null && !Account.Match.Ended)
			{
				rsp.ret = Error(ERR_IN_MATCH, "already in a match");
				Send(E_NetZoneCmd.MAIN_MATCH_RSP, rsp);
				return;
			}
			rsp.ret = Ok();
			Send(E_NetZoneCmd.MAIN_MATCH_RSP, rsp);
			// A team's leader brings the whole team (the members online and in no match) into the match.
			List<Account> players = new List<Account> { Account };
			if (Account.Team != null && Account.Team[0] == Account.Uid)
			{
				foreach (ulong uid in Account.Team)
				{
					Account member = mServer.Accounts.ByUid(uid);
					if (member != null && member != Account && member.Session != null && (member.Match == null || member.Match.Ended))
						players.Add(member);
				}
			}
			Match m = new Match(mServer, mServer.NextGameId(), players);
			mServer.Matches.Add(m);
			Server.Log("match " + m.GameId + ": " + string.Join(", ", players.ConvertAll(p => p.Name)) + " and " + (m.Roles.Count - players.Count) + " robots");
			foreach (Account p in players)
				p.Session.Send(E_NetZoneCmd.CLIENT_FIND_MATCH_NOTIFY, m.FindMatchNotify());
		}
	}
}
