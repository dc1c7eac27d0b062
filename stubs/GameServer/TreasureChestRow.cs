// Stand-in for the game's server: one chest of X_TreasureChest and the drop layers (X_DropLayer) it drops from.
namespace GameServer
{
	public class TreasureChestRow
	{
		public int id { get; set; }
		public int drop_layer_id { get; set; }
	}
}
