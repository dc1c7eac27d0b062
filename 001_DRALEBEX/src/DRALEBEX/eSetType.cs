namespace DRALEBEX
{
	/// <summary>
	/// Ids of the system settings that the base settings page writes: each is the id of the same
	/// setting in SystemSetLogic.ESystemSetInfoID, which its readers read.
	/// </summary>
	public enum eSetType
	{
		eGraphics = (int)SystemSetLogic.ESystemSetInfoID.VIEW_QUALITY,
		eDelEffect = (int)SystemSetLogic.ESystemSetInfoID.CAMERA_HEIGHT,
		eDisplayName = (int)SystemSetLogic.ESystemSetInfoID.DISPLAY_NAME,
		eCameraSwitch = (int)SystemSetLogic.ESystemSetInfoID.SCENE_LOCK,
		eSubAuto = (int)SystemSetLogic.ESystemSetInfoID.TEAM_DISTURB,
		eSubHero = (int)SystemSetLogic.ESystemSetInfoID.RESERVE,
		eSubTeamE = (int)SystemSetLogic.ESystemSetInfoID.INTEGRATE_TEAM,
	}
}
