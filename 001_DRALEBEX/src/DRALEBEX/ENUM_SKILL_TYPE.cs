namespace DRALEBEX
{
    /// <summary>
    /// Used by KBastionSecondSkill, KSkillStatusInfo.
    /// </summary>
    public enum ENUM_SKILL_TYPE
    {
        skill_style_magia = 0,
        skill_style = 1,
    }
}
