// Stand-in for the game's server: one game mode of the mode sheet (X_GameMode): whether it is open and how many players a side.
namespace GameServer
{
	public class GameModeRow
	{
		public int id { get; set; }
		public int is_open { get; set; }
		public int palyer_num { get; set; }
	}
}
