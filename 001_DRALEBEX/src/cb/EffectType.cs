namespace cb
{
	/// <summary>
	/// Effect types (X_Effect type) of a battle card reward.
	/// </summary>
	public enum EffectType
	{
		Function = 1,
		SpecialChip = 2,
	}
}
