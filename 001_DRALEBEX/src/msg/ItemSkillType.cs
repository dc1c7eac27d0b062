namespace msg
{
	/// <summary>
	/// Item feature types (features_type) that the backpack opens in its own way.
	/// </summary>
	public enum ItemSkillType
	{
		SK_ACTIVE_INHERIT = 1,
	}
}
