// Stand-in for the game's server: one slot of the lucky wheel (X_LuckyWheelItem), its prize and its weight.
namespace GameServer
{
	public class LuckyWheelItemRow
	{
		public int id { get; set; }
		public int weight { get; set; }
		public int item_id { get; set; }
		public int item_count { get; set; }
	}
}
