// Stand-in for the game's server: one row of a drop (X_DropLayer): each layer of the drop gives one of its
// rows' drop groups, weighted by group_pro.
namespace GameServer
{
	public class DropLayerRow
	{
		public int drop_layer_id { get; set; }
		public int layer_num { get; set; }
		public int drop_group_id { get; set; }
		public int group_pro { get; set; }
	}
}
