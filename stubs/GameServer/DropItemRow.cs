// Stand-in for the game's server: one item of a drop group (X_DropItem), its count and its weight.
namespace GameServer
{
	public class DropItemRow
	{
		public int drop_group_id { get; set; }
		public int item_id { get; set; }
		public int item_num { get; set; }
		public int drop_pro { get; set; }
	}
}
