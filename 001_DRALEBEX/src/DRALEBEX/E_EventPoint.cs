namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpContinueExecute, KOpConvertParent, KOpCreateSkill ....
    /// </summary>
    public enum E_EventPoint
    {
        OptEvent_StartMove = 1,
        OptEvent_CreateEnd = 2,
        OptEvent_AddBuff = 3,
        OptEvent_AttackEnd = 4,
        OptEvent_EqualUseTime = 5,
        OptEvent_UnEqualTotalTime = 6,
        OptEvent_EqualComboLimit = 7,
        OptEvent_UnEqualComboLimit = 8,
        OptEvent_ExecuteOnce = 9,
        OptEvent_SaveEnd = 10,
        OptEvent_FindEnd = 11,
    }
}
