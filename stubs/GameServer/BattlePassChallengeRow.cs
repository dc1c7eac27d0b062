// Stand-in for the game's server: one challenge of a battle pass season (X_BattlePassChallenge): its tier, what it counts
// (Rule_ID, a MissionRow kind) and how far.
namespace GameServer
{
	public class BattlePassChallengeRow
	{
		public int ID { get; set; }
		public int Season_ID { get; set; }
		public int Challenge_Level { get; set; }
		public int Rule_ID { get; set; }
		public int Max_progress { get; set; }
	}
}
