namespace DRALEBEX
{
    /// <summary>
    /// X_Skill's skill_style: 1 the normal attack, fired by a click (KStandAttackUtil's auto attack),
    /// 2 the ultimate, whose power drives the ready effect (SkillSender).
    /// </summary>
    public enum SkillStyle
    {
        ClickSkill = 1,
        UltimateSkill = 2,
    }
}
