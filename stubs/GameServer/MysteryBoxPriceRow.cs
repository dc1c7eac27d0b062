// Stand-in for the game's server: one row of the mystery box's price sheet (X_MysteryBoxPrice), the price of the
// draw numbered times in a group.
namespace GameServer
{
	public class MysteryBoxPriceRow
	{
		public int times { get; set; }
		public int price { get; set; }
		public int price_type { get; set; }
		public int group_id { get; set; }
	}
}
