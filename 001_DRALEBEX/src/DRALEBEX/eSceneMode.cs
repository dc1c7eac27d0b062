namespace DRALEBEX
{
	/// <summary>
	/// Scene modes that the battle top bar tells apart.
	/// </summary>
	public enum eSceneMode
	{
		Fight = 1,
		King = 2,
		Trained = 3,
		TwoLanes = 4,
		ThreeLanes = 5,
		Rechallenge = 6,
		OldRechallenge = 7,
		RankingDomination = 8,
		RankingDominationBB = 9,
		RankingFortress = 10,
		RankingProMode = 11,
		RankingTrackTwo = 12,
		VideoDomination = 13,
		VideoProMode = 14,
	}
}
