namespace DRALEBEX
{
    /// <summary>
    /// Team ids as the occupy points carry them: -1 while no team holds the point.
    /// </summary>
    public enum TeamType
    {
        TeamNone = -1,
        TeamA = TeamDef.ATTACK_TEAM_ID,
    }
}
