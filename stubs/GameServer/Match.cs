// Stand-in for the game's server: one match. Its players and robots go through prepare, hero selection and loading on the match
// connection (TCP), then the battle runs as a lockstep relay: every frame_ms the actions each player sent are put into the next frame,
// which goes to every player over the battle channel (UDP).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using ProtoBuf;
using proto;

namespace GameServer
{
	public class Match
	{
		// The steps of a match, as GameGetInitInfoRsp and GameStatusCheckRsp report them (EGameStatus).
		public const uint PREPARE = (uint)EGameStatus.E_GAME_STATUS_PREPARE;
		public const uint SELECT = (uint)EGameStatus.E_GAME_STATUS_SELECT_HERO;
		public const uint LOAD = (uint)EGameStatus.E_GAME_STATUS_LOADING;
		public const uint BATTLE = (uint)EGameStatus.E_GAME_STATUS_GAMING;
		public const uint END = (uint)EGameStatus.E_GAME_STATUS_END;

		public const int KCP_MTU = 1400;
		public const int KCP_RTO = 100;
		public const uint GAME_MODE = 4;

		readonly Server mServer;
		public readonly uint GameId;
		public readonly ulong UniversalId;
		public readonly uint Secret;
		public readonly uint BeginTime;
		public uint EndTime;
		public uint WinTeam;
		public readonly List<Role> Roles = new List<Role>();
		public uint Status = PREPARE;
		uint mStatusTime;
		Timer mTicker;
		// Frame n is mFrames[n - 1]; each is the frame's body as the client reads it.
		readonly List<byte[]> mFrames = new List<byte[]>();
		readonly MemoryStream mPending = new MemoryStream();
		// Each frame's kernel checksum as the first player reported it (GameCheckInfoReport).
		readonly Dictionary<uint, ulong> mChecks = new Dictionary<uint, ulong>();

		public Match(Server server, uint gameId, List<Account> players)
		{
			mServer = server;
			GameId = gameId;
			UniversalId = ((ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds() << 16) | gameId;
			Secret = (uint)new Random().Next(1, int.MaxValue);
			BeginTime = Now();
			mStatusTime = BeginTime;
			foreach (Account a in players)
			{
				Role r = new Role();
				r.Account = a;
				r.Uid = a.Uid;
				r.Name = a.Name;
				r.Sid = a.Sid;
				a.Match = this;
				Roles.Add(r);
			}
			// Robots fill the seats the players left; they are prepared, chosen and loaded at once.
			for (int i = Roles.Count; i < Math.Max(server.Settings.MatchSize, Roles.Count); i++)
			{
				Role r = new Role();
				r.Uid = 1000000000UL + gameId * 100 + (ulong)i;
				r.Name = "Robot" + i;
				// Seats past the accounts' sids (1..30000) name the robots in the match.
				r.Sid = (ushort)(30001 + i);
				r.Prepared = r.Confirmed = r.Loaded = true;
				Roles.Add(r);
			}
			// The first half of the seats (the players first, so a team sits together) is side 1, the rest side 2.
			for (int i = 0; i < Roles.Count; i++)
				Roles[i].Team = (uint)(i * 2 < Roles.Count ? 1 : 2);
		}

		public bool Ended
		{
			get { return Status == END; }
		}

		static uint Now()
		{
			return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		public ClientGameFindMatchNotify FindMatchNotify()
		{
			ClientGameFindMatchNotify n = new ClientGameFindMatchNotify();
			n.ret = new Ret();
			n.game_id = GameId;
			n.game_mode = GAME_MODE;
			n.game_universal_id = UniversalId;
			n.ip = "127.0.0.1";
			n.port = (uint)mServer.MatchPort;
			n.secret_num = Secret;
			n.begin_time = BeginTime;
			n.frame_ms = mServer.Settings.FrameMs;
			n.ai_takeover_time = 30;
			n.ai_takeover_count_down = 10;
			n.ai_takeover_notify_long = 3;
			n.kcp_mtu = KCP_MTU;
			n.kcp_rto = KCP_RTO;
			n.use_reliable_udp = true;
			n.matching_zone = "local";
			n.client_vmconfig = string.Empty;
			foreach (Role r in Roles)
				n.full_game_role_list.Add(FullRole(r));
			return n;
		}

		public void FillCurGame(PbGameCurGame g)
		{
			g.ip = "127.0.0.1";
			g.port = (uint)mServer.MatchPort;
			g.game_id = GameId;
			g.game_universal_id = UniversalId;
			g.secret_num = Secret;
			g.begin_time = BeginTime;
			g.frame_ms = mServer.Settings.FrameMs;
		}

		PbFullGameRole FullRole(Role r)
		{
			PbFullGameRole f = new PbFullGameRole();
			f.match_role = new PbMatchRole();
			f.match_role.uid = r.Uid;
			f.match_role.name = r.Name;
			f.match_role.team_id = r.Team;
			f.match_role.sid = r.Sid;
			f.match_role.is_robot = r.IsRobot ? 1u : 0u;
			f.game_role = new PbGameRole();
			f.game_role.uid = r.Uid;
			return f;
		}

		PbBattleGameRole BattleRole(Role r)
		{
			PbBattleGameRole b = new PbBattleGameRole();
			b.uid = r.Uid;
			b.name = r.Name;
			b.prepared = r.Prepared;
			b.team_id = r.Team;
			b.sid = r.Sid;
			b.hero_id = r.HeroId;
			b.card_id = r.CardId;
			b.is_hero_confirmed = r.Confirmed;
			return b;
		}

		public Role RoleBySid(ushort sid)
		{
			foreach (Role r in Roles)
			{
				if (!r.IsRobot && r.Sid == sid)
					return r;
			}
			return null;
		}

		bool All(Func<Role, bool> test)
		{
			foreach (Role r in Roles)
			{
				if (!r.IsRobot && !r.Left && !test(r))
					return false;
			}
			return true;
		}

		void SendTo(Role r, ushort sid, ushort cmd, byte[] body)
		{
			if (r.Connection != null && !r.Left)
				Wire.Send(r.Connection, Wire.MatchFrame(sid, cmd, (ushort)mFrames.Count, body));
		}

		void Broadcast(ushort cmd, IExtensible msg)
		{
			Broadcast(0, cmd, Wire.Encode(msg));
		}

		void Broadcast(ushort sid, ushort cmd, byte[] body)
		{
			foreach (Role r in Roles)
				SendTo(r, sid, cmd, body);
		}

		void SetStatus(uint status)
		{
			Server.Log("match " + GameId + ": status " + Status + " -> " + status);
			Status = status;
			mStatusTime = Now();
		}

		GamePrepareNotify PrepareNotify()
		{
			GamePrepareNotify n = new GamePrepareNotify();
			foreach (Role r in Roles)
			{
				GamePrepareNotify.PrepareInfo p = new GamePrepareNotify.PrepareInfo();
				p.uid = r.Uid;
				p.prepared = r.Prepared;
				n.role_prepare_list.Add(p);
			}
			return n;
		}

		/// <summary>
		/// The player's match connection is up; it hears where the match is.
		/// </summary>
		public void Joined(Role r)
		{
			if (Status == PREPARE)
				SendTo(r, 0, 11020, Wire.Encode(PrepareNotify()));
		}

		/// <summary>
		/// One message of a player's match connection.
		/// </summary>
		public void Handle(Role r, ushort cmd, byte[] body)
		{
			switch (cmd)
			{
				case E_NetMatchCmd.GAME_HEART_BEAT:
					{
						GameHeartBeat req = Wire.Decode<GameHeartBeat>(body);
						GameHeartBeat rsp = new GameHeartBeat();
						rsp.time_ms = req.time_ms;
						SendTo(r, r.Sid, E_NetMatchCmd.GAME_HEART_BEAT, Wire.Encode(rsp));
					}
					break;
				case 1020:
				case 1030:
					r.Prepared = cmd == E_NetMatchCmd.GAME_PREPARE;
					Broadcast(11020, PrepareNotify());
					if (Status == PREPARE && All(x => x.Prepared))
					{
						GamePrepareAllPrepared all = new GamePrepareAllPrepared();
						all.now_time = Now();
						Broadcast(11021, all);
						SetStatus(SELECT);
					}
					break;
				case E_NetMatchCmd.GAME_SELECT_HERO_V2:
					{
						GameSelectHero req = Wire.Decode<GameSelectHero>(body);
						r.HeroId = req.hero_id;
						r.CardId = req.card_id;
						// The pick goes back to every player under the picker's sid.
						Broadcast(r.Sid, cmd, body);
					}
					break;
				case E_NetMatchCmd.GAME_SELECT_HERO_CONFIRM_V2:
				case E_NetMatchCmd.GAME_SELECT_HERO_UNCONFIRM_V2:
					r.Confirmed = cmd == E_NetMatchCmd.GAME_SELECT_HERO_CONFIRM_V2;
					Broadcast(r.Sid, cmd, body);
					// Once every hero is confirmed: the line-up, then the confirm stage (card, rune page and skin), then the load.
					if (Status == SELECT && All(x => x.Confirmed) && mTicker == null)
					{
						Broadcast(E_NetMatchCmd.GAME_NOTIFY_HERO_SELECTED_V2, HeroSelected());
						mTicker = new Timer(EndConfirmStage, null, ConfirmStageMs(), Timeout.Infinite);
					}
					break;
				case E_NetMatchCmd.GAME_SELECT_CARD_V2:
					{
						GameSelectCardV2 req = Wire.Decode<GameSelectCardV2>(body);
						r.HeroId = req.hero_id;
						r.CardId = req.card_id;
						// The choice goes back to every player under the chooser's sid, then the seats' cards; a client
						// takes both only for a sid of its own team.
						Broadcast(r.Sid, cmd, body);
						GameNotifyCardSelectedV2 n = new GameNotifyCardSelectedV2();
						foreach (Role x in Roles)
							n.role_list.Add(BattleRole(x));
						Broadcast(r.Sid, E_NetMatchCmd.GAME_NOTIFY_CARD_SELECTED_V2, Wire.Encode(n));
					}
					break;
				// Rune page, king and skin choices, load progress and chat in the match go to every player as they are.
				case 1024:
				case E_NetMatchCmd.GAME_SELECT_KING:
				case 1013:
				case E_NetMatchCmd.GAME_LOAD_SCENE_PROGRASS:
					Broadcast(r.Sid, cmd, body);
					break;
				case 3000:
					Broadcast(r.Sid, 13000, body);
					break;
				case E_NetMatchCmd.GAME_LOAD_FINISH:
					r.Loaded = true;
					if (Status == LOAD && All(x => x.Loaded))
					{
						Broadcast(E_NetMatchCmd.GAME_NOTIFY_GAME_BEGIN, new GameNotifyGameBegin());
						SetStatus(BATTLE);
						mTicker = new Timer(Tick, null, mServer.Settings.FrameMs, mServer.Settings.FrameMs);
					}
					break;
				case E_NetMatchCmd.GAME_END:
					{
						GameEnd req = Wire.Decode<GameEnd>(body);
						End(req.round_id, req.win_team);
					}
					break;
				case E_NetMatchCmd.GAME_END_REPORT:
					End(0, 0);
					break;
				case E_NetMatchCmd.GAME_FORCE_LEAVE:
					r.Left = true;
					if (All(x => false))
						End(0, 0);
					break;
				// A player's kernel checksum of a frame (the client's Verify, every 100 frames): the players' kernels agree,
				// or the match is out of step.
				case 1005:
					{
						GameCheckInfoReport req = Wire.Decode<GameCheckInfoReport>(body);
						ulong first;
						if (!mChecks.TryGetValue(req.frame_id, out first))
							mChecks[req.frame_id] = req.checksum;
						else if (first != req.checksum)
							Server.Log("match " + GameId + ": " + r.Name + " out of step at frame " + req.frame_id);
					}
					break;
				case 1103:
					SendTo(r, r.Sid, 11103, Wire.Encode(InitInfo()));
					break;
				case 1107:
					{
						GameStatusCheckRsp rsp = new GameStatusCheckRsp();
						rsp.ret = new Ret();
						rsp.game_status = Status;
						SendTo(r, r.Sid, 11107, Wire.Encode(rsp));
					}
					break;
				default:
					Server.Log("match: no answer for command " + cmd);
					break;
			}
		}

		GameNotifyHeroSelected HeroSelected()
		{
			GameNotifyHeroSelected n = new GameNotifyHeroSelected();
			foreach (Role x in Roles)
				n.role_list.Add(BattleRole(x));
			return n;
		}

		/// <summary>
		/// The confirm stage lasts as long as the select view counts it down: constant 45 of the constants sheet, in seconds.
		/// </summary>
		static int ConfirmStageMs()
		{
			ConstantValueRow row = Sheet.Read<ConstantValueRow>("X_ConstantValue").Find(r => r.id == 45);
			return row != null ? int.Parse(row.val) * 1000 : 0;
		}

		void EndConfirmStage(object state)
		{
			lock (mServer.Gate)
			{
				Stop();
				if (Status == SELECT)
					BeginLoad();
			}
		}

		/// <summary>
		/// Every player has chosen: the robots take the first player's hero, and loading begins.
		/// </summary>
		void BeginLoad()
		{
			Role first = Roles.Find(x => !x.IsRobot);
			foreach (Role x in Roles)
			{
				if (x.IsRobot && first != null)
				{
					x.HeroId = first.HeroId;
					x.CardId = first.CardId;
				}
			}
			GameNotifyLoadBegin n = new GameNotifyLoadBegin();
			foreach (Role x in Roles)
				n.role_list.Add(BattleRole(x));
			Broadcast(E_NetMatchCmd.GAME_NOTIFY_LOAD_BEGIN, n);
			SetStatus(LOAD);
		}

		GameGetInitInfoRsp InitInfo()
		{
			GameGetInitInfoRsp rsp = new GameGetInitInfoRsp();
			rsp.ret = new Ret();
			rsp.game_mode = GAME_MODE;
			rsp.game_status = Status;
			rsp.game_universal_id = UniversalId;
			rsp.enter_status_time = mStatusTime;
			rsp.kcp_mtu = KCP_MTU;
			rsp.kcp_rto = KCP_RTO;
			rsp.use_reliable_udp = true;
			foreach (Role x in Roles)
			{
				GameRecordRole g = new GameRecordRole();
				g.full_role = FullRole(x);
				g.battle_game_role = BattleRole(x);
				rsp.role_list.Add(g);
			}
			return rsp;
		}

		/// <summary>
		/// The battle is over: every player hears the result, the players of the winning team
		/// go up the rank, the others down, and it counts for each player's missions.
		/// </summary>
		void End(uint round, uint winTeam)
		{
			if (Status == END)
				return;
			Stop();
			SetStatus(END);
			GameNotifyGameEnd n = new GameNotifyGameEnd();
			n.game_id = GameId;
			n.round_id = round;
			n.win_team = winTeam;
			n.is_final = 1;
			n.real_player_num = (uint)Roles.FindAll(x => !x.IsRobot).Count;
			Broadcast(E_NetMatchCmd.GAME_NOTIFY_GAME_END, n);
			EndTime = Now();
			WinTeam = winTeam;
			foreach (Role x in Roles)
			{
				if (!x.IsRobot && winTeam != 0)
					x.Account.RankScore += x.Team == winTeam ? 20 : -20;
				if (!x.IsRobot)
				{
					x.Account.GameRecords.Add(Record(x));
					ZoneSession.CountMatch(x.Account, Result(x) == 1);
					if (x.Account.Session != null)
						x.Account.Session.SyncRole();
				}
			}
			// The settlement's report comes on the zone link once the end notice on the match link has been heard (the
			// client drops a report for a game it has not ended).
			mTicker = new Timer(SendFinalReports, null, FINAL_REPORT_MS, Timeout.Infinite);
		}

		public const int FINAL_REPORT_MS = 1000;

		void SendFinalReports(object state)
		{
			lock (mServer.Gate)
			{
				ClientGameFinalReport report = FinalReport();
				foreach (Role x in Roles)
				{
					if (!x.IsRobot && x.Account.Session != null)
						x.Account.Session.Send(E_NetZoneCmd.CLIENT_GAME_FINAL_REPORT, report);
				}
			}
		}

		/// <summary>
		/// The match's final report (ClientGameFinalReport, the zone's 12299) that each player's settlement shows:
		/// every seat's end data, no rewards.
		/// </summary>
		ClientGameFinalReport FinalReport()
		{
			ClientGameFinalReport r = new ClientGameFinalReport();
			r.game_id = GameId;
			r.game_mode = GAME_MODE;
			r.game_duration = EndTime - BeginTime;
			r.game_end_consistent_data = new ConsistentData();
			r.game_end_consistent_data.game_duration = r.game_duration;
			foreach (Role x in Roles)
				r.game_end_consistent_data.game_end_role_data.Add(EndData(x));
			return r;
		}

		/// <summary>
		/// A seat's end data: its role, team, sid, hero, card and result.
		/// </summary>
		GameEndRoleData EndData(Role x)
		{
			GameEndRoleData d = new GameEndRoleData();
			d.uid = x.Uid;
			d.team_id = x.Team;
			d.client_sid = x.Sid;
			d.hero_id = x.HeroId;
			d.card_id = x.CardId;
			d.game_result = Result(x);
			return d;
		}

		/// <summary>
		/// A seat's result: 1 won, -1 lost, 0 no winner.
		/// </summary>
		int Result(Role r)
		{
			return WinTeam == 0 ? 0 : r.Team == WinTeam ? 1 : -1;
		}

		/// <summary>
		/// The player's record of this match.
		/// </summary>
		PbGameRecord Record(Role r)
		{
			PbGameRecord g = new PbGameRecord();
			g.game_id = GameId;
			g.game_universal_id = UniversalId;
			g.game_mode = GAME_MODE;
			// A game the matchmaking filled (the history's MATCH type).
			g.game_type = 2;
			g.begin_time = BeginTime;
			g.end_time = EndTime;
			g.result = Result(r);
			g.hero_id = r.HeroId;
			g.card_id = r.CardId;
			return g;
		}

		/// <summary>
		/// The match as its history detail shows it: every seat with its team, hero and card.
		/// </summary>
		public RecordGameData RecordData()
		{
			RecordGameData d = new RecordGameData();
			d.game_mode = GAME_MODE;
			d.begin_time = BeginTime;
			d.end_time = EndTime;
			d.win_team_id = (int)WinTeam;
			foreach (Role x in Roles)
			{
				RecordConsistentData c = new RecordConsistentData();
				c.name = x.Name;
				c.game_end_role_data = EndData(x);
				d.record_consistent_data.Add(c);
			}
			return d;
		}

		public void Stop()
		{
			if (mTicker != null)
			{
				mTicker.Dispose();
				mTicker = null;
			}
		}

		/// <summary>
		/// An action a player sent on the battle channel; it goes into the next frame.
		/// </summary>
		public void AddAction(byte[] payload, int offset, int count)
		{
			if (Status != BATTLE)
				return;
			BinaryWriter w = new BinaryWriter(mPending);
			w.Write(IPAddress.HostToNetworkOrder((short)count));
			w.Write(payload, offset, count);
		}

		void Tick(object state)
		{
			lock (mServer.Gate)
			{
				if (Status != BATTLE)
					return;
				mFrames.Add(mPending.ToArray());
				mPending.SetLength(0);
				int frame = mFrames.Count;
				foreach (Role r in Roles)
				{
					if (!r.IsRobot && !r.Left)
						mServer.Udp.SendFrames(r.Sid, Pack(frame, frame));
				}
			}
		}

		/// <summary>
		/// Frames first to last (those there are) as one pack: a 5-byte head (command, frame count,
		/// size), then per frame its id and size (16 bits each, big-endian) and its body.
		/// </summary>
		public byte[] Pack(int first, int last)
		{
			int n;
			byte[] body = Frames(first, last, out n);
			return BattleUdp.PackHead(1, n, body);
		}

		/// <summary>
		/// Frames first to last as the replay server sends them (1003): a 4-byte head (frame count,
		/// size, 16 bits each, big-endian), then the frames as in a pack.
		/// </summary>
		public byte[] Record(int first, int last)
		{
			int n;
			byte[] body = Frames(first, last, out n);
			MemoryStream ms = new MemoryStream(4 + body.Length);
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(IPAddress.HostToNetworkOrder((short)n));
			w.Write(IPAddress.HostToNetworkOrder((short)body.Length));
			w.Write(body);
			return ms.ToArray();
		}

		byte[] Frames(int first, int last, out int n)
		{
			first = Math.Max(first, 1);
			last = Math.Min(last, mFrames.Count);
			MemoryStream body = new MemoryStream();
			BinaryWriter w = new BinaryWriter(body);
			n = 0;
			for (int f = first; f <= last; f++, n++)
			{
				byte[] data = mFrames[f - 1];
				w.Write(IPAddress.HostToNetworkOrder((short)f));
				w.Write(IPAddress.HostToNetworkOrder((short)data.Length));
				w.Write(data);
			}
			return body.ToArray();
		}

		/// <summary>
		/// The match as its record holds it (RecordGetGameInfoRsp): the seats, the seed and the frames played so far.
		/// </summary>
		public GameRecordGameInfo RecordInfo()
		{
			GameRecordGameInfo g = new GameRecordGameInfo();
			g.game_universal_id = UniversalId;
			g.game_mode = GAME_MODE;
			g.game_create_time = BeginTime;
			g.secret_num = Secret;
			g.frame_count = (uint)mFrames.Count;
			g.role_list.AddRange(InitInfo().role_list);
			return g;
		}
	}
}
