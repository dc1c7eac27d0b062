namespace DRALEBEX
{
    /// <summary>
    /// Used by KGameSceneModel, KGemStoneFightModel, KOccupyGameSceneModel ....
    /// </summary>
    public static class TeamDef
    {
        public const int ATTACK_TEAM_ID = 0;
        public const int DEFEND_TEAM_ID = 1;
    }
}
