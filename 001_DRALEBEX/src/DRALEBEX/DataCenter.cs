namespace DRALEBEX
{
	/// <summary>
	/// Battle mode kinds that the battle view tells apart.
	/// </summary>
	public class DataCenter
	{
		public enum ModeType
		{
			CountDown = 1,
			KingofSpy = 2,
			MultiPlayer = 3,
			OccupyMultMulti = 4,
			OccupyMultSingle = 5,
		}
	}
}
