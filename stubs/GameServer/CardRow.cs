// Stand-in for the game's server: one card of the card table (X_Card), its hero and whether the hero comes with it.
namespace GameServer
{
	public class CardRow
	{
		public int id { get; set; }
		public int hero_id { get; set; }
		public int auto_get { get; set; }
	}
}
