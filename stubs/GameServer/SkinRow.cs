// Stand-in for the game's server: one skin of X_Skin, its hero, and whether it comes with the hero (auto_get 1).
namespace GameServer
{
	public class SkinRow
	{
		public int id { get; set; }
		public int heroId { get; set; }
		public int auto_get { get; set; }
	}
}
