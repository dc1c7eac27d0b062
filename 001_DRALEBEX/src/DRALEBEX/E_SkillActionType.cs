namespace DRALEBEX
{
    /// <summary>
    /// Used by SkillModel, Action_AttackSkill3_N, Action_AttackSkill_N ....
    /// </summary>
    public enum E_SkillActionType
    {
        /// <summary>
        /// Values run 0..12 without gaps. Add new actions at the end so existing numbers keep their
        /// meaning.
        /// </summary>
        WindBullet = 0,
        JudgeTargetKill = 1,
        Delay = 2,
        AddBuff = 3,
        InterruptAction = 4,
        PlaySkillLogic = 5,
        HandGrenadesBullet2 = 6,
        HandGrenadesHit = 7,
        HandGrenadesStart = 8,
        HormoneAction = 9,
        ShootAttack = 10,
        ShootBullet = 11,
        SprintAction = 12,
    }
}
