// Stand-in for the game's server: daily missions and achievements. A finished match counts for those whose rows count
// battles or wins; a completed one's reward is given once, on its claim; a daily mission may be swapped once.
using System.Collections.Generic;
using proto;

namespace GameServer
{
	public partial class ZoneSession
	{
		// A mission's states (PbRoleMission.State; the daily view's DAILY_MISSION reads the same numbers).
		const int RUNNING = (int)PbRoleMission.State.MissionStat_Running;
		const int ACCOMPLISHED = (int)PbRoleMission.State.MissionStat_Accomplished;
		const int REDEEMED = (int)PbRoleMission.State.MissionStat_RedeemedReward;

		/// <summary>
		/// A match the player finished (won or not) goes up each running daily mission and achievement that counts it,
		/// up to its row's max_progress, where it is accomplished.
		/// </summary>
		public static void CountMatch(Account a, bool won)
		{
			List<DailyMissionRow> daily = Sheet.Read<DailyMissionRow>("X_DailyMission");
			foreach (PbRoleNewMission m in a.DailyMissions)
			{
				DailyMissionRow row = daily.Find(r => r.id == m.conf_id);
				if (row != null && m.state == RUNNING && Counts(row.ruleid, won))
				{
					m.progress++;
					m.state = m.progress >= row.max_progress ? ACCOMPLISHED : RUNNING;
				}
			}
			List<MissionRow> missions = Sheet.Read<MissionRow>("X_Mission");
			foreach (PbRoleMission m in a.Achievements)
			{
				MissionRow row = missions.Find(r => r.id == m.id);
				if (row != null && m.state == RUNNING && Counts(row.event_id, won))
				{
					m.progress++;
					m.state = m.progress >= row.max_progress ? (uint)ACCOMPLISHED : RUNNING;
				}
			}
		}

		static bool Counts(int kind, bool won)
		{
			return kind == MissionRow.BATTLE || (kind == MissionRow.WIN && won);
		}

		/// <summary>
		/// An accomplished achievement's reward (MissionRedeemRewardReq, 131126), once.
		/// </summary>
		void AchievementClaim(MissionRedeemRewardReq req)
		{
			MissionRedeemRewardRsp rsp = new MissionRedeemRewardRsp();
			rsp.mission_conf_id = req.mission_conf_id;
			PbRoleMission m = Account == null ? null : Account.Achievements.Find(x => x.id == req.mission_conf_id);
			MissionRow row = Sheet.Read<MissionRow>("X_Mission").Find(r => r.id == req.mission_conf_id);
			if (m == null || row == null || m.state != ACCOMPLISHED)
				rsp.ret = Error(ERR_NO_SUCH, "no reward to claim");
			else
			{
				m.state = REDEEMED;
				rsp.real_productions.AddRange(Account.RowItems(row.reward_id, row.reward_cnt));
				Account.Give(rsp.real_productions);
				rsp.ret = Ok();
			}
			Send(E_NetZoneCmd.MISSION_REDEEM_REWARD_RSP, rsp);
			SyncRole();
		}

		/// <summary>
		/// An accomplished daily mission's reward (DailyMissionRedeemRewardReq, 131428), once.
		/// </summary>
		void DailyClaim(DailyMissionRedeemRewardReq req)
		{
			DailyMissionRedeemRewardRsp rsp = new DailyMissionRedeemRewardRsp();
			rsp.slot_id = req.slot_id;
			rsp.conf_id = req.conf_id;
			PbRoleNewMission m = Account == null ? null : Account.DailyMissions.Find(x => x.slot_id == req.slot_id && x.conf_id == req.conf_id);
			DailyMissionRow row = Sheet.Read<DailyMissionRow>("X_DailyMission").Find(r => r.id == req.conf_id);
			if (m == null || row == null || m.state != ACCOMPLISHED)
				rsp.ret = Error(ERR_NO_SUCH, "no reward to claim");
			else
			{
				m.state = REDEEMED;
				rsp.items.AddRange(Account.RowItems(row.reward_id, row.reward_cnt));
				Account.Give(rsp.items);
				rsp.ret = Ok();
			}
			Send(E_NetZoneCmd.MAIN_DAILY_MISSION_REDEEM_REWARD_RSP, rsp);
			SyncRole();
		}

		/// <summary>
		/// Swaps a slot's running daily mission (DailyMissionRefreshReq, 131430), while it may still be swapped, for
		/// another row of the table, not among today's, drawn by its probability; the new one starts from nothing.
		/// </summary>
		void DailySwap(DailyMissionRefreshReq req)
		{
			DailyMissionRefreshRsp rsp = new DailyMissionRefreshRsp();
			rsp.slot_id = req.slot_id;
			PbRoleNewMission m = Account == null ? null : Account.DailyMissions.Find(x => x.slot_id == req.slot_id);
			List<DailyMissionRow> others = Sheet.Read<DailyMissionRow>("X_DailyMission").FindAll(r => Account != null && !Account.DailyMissions.Exists(x => x.conf_id == r.id));
			if (m == null || m.refresh_cnt < 1 || m.state != RUNNING || others.Count == 0)
				rsp.ret = Error(ERR_NO_SUCH, "no swap");
			else
			{
				m.conf_id = Pick(others, r => r.probability).id;
				m.progress = 0;
				m.refresh_cnt--;
				rsp.ret = Ok();
			}
			// The view redraws from the role on the answer: the role first.
			SyncRole();
			Send(E_NetZoneCmd.MAIN_DAILY_MISSION_REFRESH_RSP, rsp);
		}
	}
}
