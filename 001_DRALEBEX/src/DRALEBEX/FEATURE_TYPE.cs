namespace cb
{
	/// <summary>
	/// Item feature types (an item's features_type) that the battle card checks.
	/// </summary>
	public enum FEATURE_TYPE
	{
		HERO = 1,
		TRIAL_HERO = 2,
		SPECIAL_GIFTBAG = 3,
		BATTLECARD_EFFECT = 4,
	}
}
