namespace PBMessage
{
	/// <summary>
	/// Item feature types of the battle card rewards.
	/// </summary>
	public enum ItemFeaturesType
	{
		ItemFeaturesType_HeroCard = 1,
		ItemFeaturesType_SkinCard = 2,
	}
}
