namespace DRALEBEX
{
    /// <summary>
    /// Scene mode types (GlobalData.CurSceneModeType) whose mini map uses the tower map layout.
    /// </summary>
    public enum GameModeType
    {
        GMT_MOBILE_ARENA_01 = 1,
        GMT_PAPI = 2,
        GMT_JUNGLE = 3,
        GMT_JUNGLE_5V5_BIG_MONSTER = 4,
    }
}
