namespace DRALEBEX
{
    /// <summary>
    /// 技能按钮的界面类型（KSkillInfo.mUIType），与eSkillUiType、SkillUiType、SkillStatusUIType的值不重叠
    /// </summary>
    public static class SKILL_UI
    {
        /// <summary>
        /// These stay clear of 1 to 4 and 11 to 12, which the other UI type sets use.
        /// </summary>
        public const int CONTINUE_SHOOT_WITH_CANCEL = 5;
        public const int CONTINUE_SHOOT_WITH_CANCEL_WITHOUT_BUTTON = 6;
    }
}
