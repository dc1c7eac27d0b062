// Stand-in for the game's server: one daily mission (X_DailyMission): what it counts (ruleid, a MissionRow kind), how far,
// its reward and its weight when a swap draws a new one.
using System.Collections.Generic;

namespace GameServer
{
	public class DailyMissionRow
	{
		public int id { get; set; }
		public int ruleid { get; set; }
		public int max_progress { get; set; }
		public List<int> reward_id { get; } = new List<int>();
		public List<int> reward_cnt { get; } = new List<int>();
		public int probability { get; set; }
	}
}
