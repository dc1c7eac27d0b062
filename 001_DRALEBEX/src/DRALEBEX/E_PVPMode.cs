namespace DRALEBEX
{
    /// <summary>
    /// Used by KGemStoneFightMode, KKingFightMode, KOccupyGameMode ....
    /// </summary>
    public enum E_PVPMode
    {
        RANDOM_P_LIST = 0,
        GEM_MODE = 1,
        OCCUPY_MODE = 2,
        KING_MODE = 3,
    }
}
