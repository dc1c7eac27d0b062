// Stand-in for the game's server: one row of the rune level-up sheet (X_RuneV3LevelUp), row i being the cost of
// going from level i to i + 1.
namespace GameServer
{
	public class RuneLevelUpRow
	{
		public int level { get; set; }
		public int level_up_cost { get; set; }
		public int level_up_cost_item_id { get; set; }
		public int level_up_cost_item_count { get; set; }
	}
}
