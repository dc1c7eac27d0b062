namespace DRALEBEX
{
    /// <summary>
    /// 触发列表启用/停用的原子，按原子类型（ASkillCtrlType）。
    /// TrueCondition is the press action that starts active; ComShoot the release shot armed by
    /// the press.
    /// </summary>
    public enum eT
    {
        TrueCondition = (int)ASkillCtrlType.Shoot_1,
        Tag_Skill_Dir_Update = (int)ASkillCtrlType.Shoot_2,
        Tag_Skill_ComShoot_Stop = (int)ASkillCtrlType.Shoot_3,
        Tag_Skill_ComShoot = (int)ASkillCtrlType.Shoot_4,
        Tag_Common_ShootStop = (int)ASkillCtrlType.Shoot_4_2,
        Tag_Counter_BubbleShoot = (int)ASkillCtrlType.Shoot_4_3,
        Tag_Skill_Cancel = (int)ASkillCtrlType.Cancel,
        Tag_Attach_Counter = (int)ASkillCtrlType.Update,
    }
}
