namespace Config
{
	/// <summary>
	/// Skill styles (X_Skill skill_style): 1 is the normal attack, 2 a passive skill, shown without a cooldown.
	/// </summary>
	public enum eSkillStyle
	{
		PASSIVE_SKILL = 2,
	}
}
