namespace Config
{
	/// <summary>
	/// Skill styles of the hero detail page.
	/// </summary>
	public enum eSkillStyle
	{
		PASSIVE_SKILL = 1,
	}
}
