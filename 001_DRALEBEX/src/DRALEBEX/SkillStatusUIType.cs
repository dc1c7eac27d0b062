namespace DRALEBEX
{
    /// <summary>
    /// 技能按钮的界面类型（KSkillInfo.mUIType）
    /// </summary>
    public static class SkillStatusUIType
    {
        /// <summary>
        /// Starts at 11, clear of the 1 to 6 used by the other UI type sets.
        /// </summary>
        public const int Active = 11;
        public const int SelectDir = 12;
    }
}
