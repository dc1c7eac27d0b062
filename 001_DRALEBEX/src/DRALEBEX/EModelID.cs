namespace DRALEBEX
{
	/// <summary>
	/// Module ids that a screen gives its affiliated top and bottom views.
	/// </summary>
	public enum EModelID
	{
		BOTTOMVIEW = 18,
		TOPVIEW = 59,
	}
}
