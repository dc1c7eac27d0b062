namespace DRALEBEX
{
    /// <summary>
    /// 天赋和buff修改的技能属性
    /// </summary>
    public enum PropertyType
    {
        /// <summary>
        /// Values start at 1, so a zero cast to this type names no property.
        /// </summary>
        SkillCD = 1,
        SkillFireRadius = 2,
        DoubleFireRadius = 3,
    }
}
