// Stand-in for the game's server: one season of the battle pass sheet (X_BattlePass), open from its start to its end
// (local times, as the sheet writes them).
namespace GameServer
{
	public class BattlePassRow
	{
		public int Season_ID { get; set; }
		public string Date_start_dt { get; set; }
		public string Date_end_dt { get; set; }
	}
}
