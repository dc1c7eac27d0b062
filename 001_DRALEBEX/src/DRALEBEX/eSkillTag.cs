namespace DRALEBEX
{
    /// <summary>
    /// 技能发射的标记：技能本身或附加
    /// </summary>
    public enum eSkillTag
    {
        Skill = 1,
        Attach = 2,
    }
}
