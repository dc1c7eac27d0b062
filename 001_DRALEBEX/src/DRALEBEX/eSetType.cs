namespace DRALEBEX
{
	/// <summary>
	/// Ids of the system settings.
	/// </summary>
	public enum eSetType
	{
		eGraphics = 1,
		eDelEffect = 2,
		eDisplayName = 3,
		eCameraSwitch = 4,
		eSubAuto = 5,
		eSubHero = 6,
		eSubTeamE = 7,
	}
}
