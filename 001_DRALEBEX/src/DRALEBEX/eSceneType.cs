namespace DRALEBEX
{
	/// <summary>
	/// Scene mode kinds that the big map draws towers for.
	/// </summary>
	public class eSceneType
	{
		public const int Fight = 1;
		public const int FightCar = 2;
		public const int FightSupply = 3;
		public const int FightBesiege = 4;
	}
}
