// Stand-in for the game's server: one recharge of X_Recharge, the store's product that sells it and its diamonds: the
// jewels, and on top the first purchase's bonus (first_charge) or a later one's (discount).
namespace GameServer
{
	public class RechargeRow
	{
		public int id { get; set; }
		public string google_product_id { get; set; }
		public int jewel { get; set; }
		public int first_charge { get; set; }
		public int discount { get; set; }
	}
}
