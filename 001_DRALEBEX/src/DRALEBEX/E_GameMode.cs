namespace DRALEBEX
{
    /// <summary>
    /// Used by GameConfig: the game modes that the server names in game_mode, each with its map.
    /// </summary>
    public enum E_GameMode
    {
        SINGLE = 1,
        TEAM3V3 = 2,
        TEAM5X5 = 3,
        SOLO4X4 = 4,
        XJZBTWO = 5,
        TEAM1X1 = 6,
        RTEAM3v3 = 7,
        RTEAM2X2 = 8,
        CARMODAL = 9,
        MAGMA = 10,
        ENVIRONMENT = 11,
    }
}
