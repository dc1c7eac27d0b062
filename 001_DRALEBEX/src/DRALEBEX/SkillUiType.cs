namespace DRALEBEX
{
    /// <summary>
    /// 技能按钮的界面类型（KSkillInfo.mUIType），与eSkillUiType、SKILL_UI、SkillStatusUIType的值不重叠
    /// </summary>
    public enum SkillUiType
    {
        /// <summary>
        /// Continues after eSkillUiType's 1 and 2; 5, 6, 11 and 12 are taken by the other sets.
        /// </summary>
        UiFreeShoot = 3,
        UiSkPanelAndDrag = 4,
    }
}
