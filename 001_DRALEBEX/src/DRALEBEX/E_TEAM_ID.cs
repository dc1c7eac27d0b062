namespace DRALEBEX
{
    /// <summary>
    /// Used by KThreeEscortTowerMode, KThreeRoadDestroyTowerMode.
    /// </summary>
    public static class E_TEAM_ID
    {
        public const int A = 0;
        public const int B = 1;
    }
}
