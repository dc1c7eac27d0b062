// Stand-in for the game's server: the battle pass season's challenges, their progress counted from the matches the
// player finished.
using System;
using System.Collections.Generic;
using proto;

namespace GameServer
{
	public partial class ZoneSession
	{
		/// <summary>
		/// The season's challenges (X_BattlePassChallenge), a tier each from tier 1 up, as the client reads them by
		/// position: each challenge at its progress (the finished matches, or the won ones, that its rule counts), done
		/// (2, as the client's challenge row reads it) at its Max_progress; a tier's reward can be claimed (2) once all its
		/// challenges are done, else not yet (1).
		/// </summary>
		static void FillChallenges(PbRoleBattleCard card, Account a)
		{
			List<BattlePassChallengeRow> rows = Sheet.Read<BattlePassChallengeRow>("X_BattlePassChallenge").FindAll(r => r.Season_ID == card.season_id);
			for (int level = 1; rows.Exists(r => r.Challenge_Level == level); level++)
			{
				PbChallenge tier = new PbChallenge();
				tier.get_rewards_state = 2;
				foreach (BattlePassChallengeRow row in rows.FindAll(r => r.Challenge_Level == level))
				{
					int count = a.GameRecords.FindAll(g => Counts(row.Rule_ID, g.result == 1)).Count;
					PbRoleMission m = new PbRoleMission();
					m.id = (uint)row.ID;
					m.progress = (uint)Math.Min(count, row.Max_progress);
					m.state = m.progress >= row.Max_progress ? (uint)REDEEMED : RUNNING;
					if (m.state != REDEEMED)
						tier.get_rewards_state = 1;
					tier.mission_list.Add(m);
				}
				card.challenge_list.Add(tier);
			}
		}
	}
}
