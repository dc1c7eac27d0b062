namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBuff.
    /// </summary>
    public enum E_SkillGroupTye
    {
        NORMAL = 0,
        SKILL = 1,
    }
}
