// Stand-in for the game's server: one prize of the free hero draw (X_FreeHero), a hero and its weight.
namespace GameServer
{
	public class FreeHeroRow
	{
		public int id { get; set; }
		public int hero_id { get; set; }
		public int prop { get; set; }
	}
}
