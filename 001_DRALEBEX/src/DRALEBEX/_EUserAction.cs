namespace SDk
{
	/// <summary>
	/// Player actions that the team screen reports.
	/// </summary>
	public enum _EUserAction
	{
		ULA_MATCH = 1,
		ULA_BATTLE = 2,
		ULA_SETTLEMENT = 3,
	}
}
