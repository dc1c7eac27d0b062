// Stand-in for the game's server: one good of the mystery shop (X_MysteryMall): the item and count it sells, how many
// times one shop may sell it, its price (the discounted one is paid), and its group (the shop offers one good a group,
// weighted by probability).
namespace GameServer
{
	public class MysteryMallRow
	{
		public int id { get; set; }
		public int item_id { get; set; }
		public int item_count { get; set; }
		public int buy_times { get; set; }
		public int consume_item_id { get; set; }
		public int consume_item_count { get; set; }
		public int consume_item_discount { get; set; }
		public int group_id { get; set; }
		public int probability { get; set; }
	}
}
