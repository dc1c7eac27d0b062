namespace PBClient
{
	/// <summary>
	/// Hero occupations that the rune recruit shows.
	/// </summary>
	public enum RecruitOccupationType
	{
		OC_ASSASSIN = 1,
		OC_DEFENDER = 2,
		OC_HUNTER = 3,
		OC_MINISTER = 4,
	}
}
