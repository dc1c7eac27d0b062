namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpHiding, KOpHpPercentValue, KOpHuamulanAttackHero ....
    /// </summary>
    public enum E_Execute
    {
        Hit_Self = 1,
        Hit_Shield = 2,
        Hit_Hero = 3,
        Hit_Summon = 4,
        Hit_Monster = 5,
        Hit_Team = 6,
        Hit_Enemy = 7,
        ReturnNearest = 8,
        ReturnValue = 9,
        HaveBuff = 10,
        Start = 11,
        Exit = 12,
        Hit = 13,
        SSubProcedure6 = 14,
        JumpOverInstantPoint = 15,
        GetJumpHeight = 16,
        SSubProcedure2 = 17,
        SSubProcedure3 = 18,
        SSubProcedure4 = 19,
        PercentReturn = 20,
    }
}
