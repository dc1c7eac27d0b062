// Stand-in for the game's server: one row of the constants sheet (X_ConstantValue), a constant's id and its value as written.
namespace GameServer
{
	public class ConstantValueRow
	{
		public int id { get; set; }
		public string val { get; set; }
	}
}
