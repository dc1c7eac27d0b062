namespace DRALEBEX
{
	/// <summary>
	/// Scene modes that the battle top bar tells apart: the battle's mode (E_GAME_MODE), as the scene data of each top
	/// bar mode is numbered (VMFightSceneData 2, VMKingSceneData 13, the car modes' VMCarSceneData...).
	/// </summary>
	public enum eSceneMode
	{
		Fight = E_GAME_MODE.RANDOM_FIGHT,
		King = E_GAME_MODE.KING_FIGHT,
		Trained = E_GAME_MODE.TRAINED,
		TwoLanes = E_GAME_MODE.GEMSTONE_FIGHT,
		ThreeLanes = E_GAME_MODE.THREE_ROAD_DESTROY_TOWER,
		Rechallenge = E_GAME_MODE.THREE_ESCORT_TOWER,
		OldRechallenge = E_GAME_MODE.RANK_THREE_ESCORT_TOWER,
		RankingDomination = E_GAME_MODE.OCCUPY_CAR,
		RankingDominationBB = E_GAME_MODE.RANK_OCCUPY_CAR,
		RankingFortress = E_GAME_MODE.ESCORT_TOWER,
		RankingProMode = E_GAME_MODE.SNOW_OCCUPY_CAR,
		RankingTrackTwo = E_GAME_MODE.ESCORT_CAR,
		VideoDomination = E_GAME_MODE.GUIDE_OCCUPY_CAR,
		VideoProMode = E_GAME_MODE.OCCUPY_CAR_TEST,
	}
}
