// Stand-in for the game's server: one prize of a raffle group (X_RaffleItem), its item and its weight.
namespace GameServer
{
	public class RaffleItemRow
	{
		public int id { get; set; }
		public int group_id { get; set; }
		public int item_id { get; set; }
		public int item_count { get; set; }
		public int weight { get; set; }
	}
}
