// Stand-in for the game's server: one group of the mystery box (X_MysteryBoxGroup) and when it ends (UTC).
namespace GameServer
{
	public class MysteryBoxGroupRow
	{
		public int group_id { get; set; }
		public string end_time_dt { get; set; }
	}
}
