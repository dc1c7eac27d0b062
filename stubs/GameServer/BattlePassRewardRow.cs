// Stand-in for the game's server: one level of a battle pass season (X_BattlePassLevelUpReward) and its free reward.
namespace GameServer
{
	public class BattlePassRewardRow
	{
		public int Id { get; set; }
		public int Season_Id { get; set; }
		public int Level { get; set; }
		public int Normal_RewardType { get; set; }
		public int Normal_RewardCount { get; set; }
	}
}
