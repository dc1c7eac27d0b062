namespace DRALEBEX
{
    /// <summary>
    /// Used by KCarAI.
    /// </summary>
    public enum E_SkillStyle
    {
        SS_Skill = 0,
        SS_Some = 1,
    }
}
