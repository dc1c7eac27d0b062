namespace DRALEBEX
{
    /// <summary>
    /// Used by KSkCancel, KSkContinueShoot, KSkPointDownShoot ....
    /// </summary>
    public enum ASkillCtrlType
    {
        Shoot_3 = 0,
        Shoot_5 = 1,
        Cancel = 2,
        Switcher = 3,
        Shoot_1 = 4,
        Switcher_2 = 5,
        Shoot_4 = 6,
        Shoot_4_2 = 7,
        Shoot_4_3 = 8,
        Shoot_2 = 9,
        Update = 10,
    }
}
