namespace DRALEBEX
{
    /// <summary>
    /// 技能操作原子的类型（KBaseSkillAction.mActType），触发列表按它找原子
    /// </summary>
    public enum ASkillCtrlType
    {
        Shoot_1 = 1,
        Shoot_2 = 2,
        Shoot_3 = 3,
        Shoot_4 = 4,
        /// <summary>
        /// Shoot_4_2 and Shoot_4_3 take 5 and 6, so from Shoot_5 on the value no longer matches the
        /// Shoot number.
        /// </summary>
        Shoot_4_2 = 5,
        Shoot_4_3 = 6,
        Shoot_5 = 7,
        Cancel = 8,
        Switcher = 9,
        Switcher_2 = 10,
        Update = 11,
    }
}
