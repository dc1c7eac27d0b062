// Stand-in for the game's server: one mission of X_Mission (an achievement when id / 200000 is E_MISSION_ACHIEVEMENT): what
// it counts (event_id), how far and its reward.
using System.Collections.Generic;

namespace GameServer
{
	public class MissionRow
	{
		// The kinds of event a mission counts (X_Mission's event_id, X_DailyMission's ruleid): a finished match, a won match.
		public const int BATTLE = 1;
		public const int WIN = 2;

		public int id { get; set; }
		public int event_id { get; set; }
		public int max_progress { get; set; }
		public List<int> reward_id { get; } = new List<int>();
		public List<int> reward_cnt { get; } = new List<int>();
	}
}
