namespace DRALEBEX
{
    /// <summary>
    /// 技能按钮的界面类型（KSkillInfo.mUIType）
    /// </summary>
    public enum eSkillUiType
    {
        /// <summary>
        /// Uses 1 and 2; 3 to 6 and 11 to 12 belong to the other UI type sets.
        /// </summary>
        Dir = 1,
        Point = 2,
    }
}
