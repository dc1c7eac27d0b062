namespace DRALEBEX
{
	/// <summary>
	/// Result code of a lobby response.
	/// </summary>
	public enum CSError
	{
		CS_OK = 0,
	}
}
