namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpResurgence.
    /// </summary>
    public static class E_SkillType
    {
        public const int E_SKILL_ULTIMATE = 0;
    }
}
