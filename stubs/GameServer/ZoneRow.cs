// Stand-in for the game's server: one match zone of the zone table (X_Zone), its id, where it is and whether it is open.
namespace GameServer
{
	public class ZoneRow
	{
		public int zone { get; set; }
		public string location_desc { get; set; }
		public int is_open { get; set; }
	}
}
