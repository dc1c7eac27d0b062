// Stand-in for the game's server: an item of X_Item as a use reads it; a chest (features_type 1) names its
// X_TreasureChest row in features_cnt[0].
using System.Collections.Generic;

namespace GameServer
{
	public class ItemRow
	{
		public int id { get; set; }
		public int features_type { get; set; }
		public List<int> features_cnt { get; } = new List<int>();
	}
}
