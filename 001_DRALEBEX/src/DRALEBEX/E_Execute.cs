namespace DRALEBEX
{
    /// <summary>
    /// 时机和参数ID，各原子的ActionInfo说明中的编号（Start=1；KOpJudgeSkillStage的100为没有匹配buff）
    /// </summary>
    public enum E_Execute
    {
        /// <summary>
        /// Several names share one number, so a value means nothing outside the atom that reads it.
        /// </summary>
        Start = 1,
        Exit = 2,
        Hit = 1,
        HaveBuff = 2,
        PercentReturn = 2,
        Hit_Team = 1,
        Hit_Enemy = 2,
        ReturnNearest = 1,
        ReturnValue = 2,
        Hit_Self = 3,
        Hit_Shield = 4,
        Hit_Hero = 5,
        Hit_Summon = 6,
        Hit_Monster = 7,
        SSubProcedure2 = 2,
        SSubProcedure3 = 3,
        SSubProcedure4 = 4,
        /// <summary>
        /// Per the summary, 100 is KOpJudgeSkillStage's result when no buff matches.
        /// </summary>
        SSubProcedure6 = 100,
        JumpOverInstantPoint = 2,
        GetJumpHeight = 3,
    }
}
