namespace DRALEBEX
{
    /// <summary>
    /// 时机ID，与各原子ActionInfo的说明一致
    /// </summary>
    public enum E_EventPoint
    {
        /// <summary>
        /// Names share values because each ID is local to its own action. Compare only within one
        /// action.
        /// </summary>
        OptEvent_CreateEnd = 1,
        OptEvent_StartMove = 1,
        OptEvent_SaveEnd = 1,
        OptEvent_FindEnd = 2,
        OptEvent_AddBuff = 1,
        OptEvent_AttackEnd = 1,
        OptEvent_ExecuteOnce = 1,
        OptEvent_EqualComboLimit = 2,
        OptEvent_UnEqualComboLimit = 3,
        OptEvent_UnEqualTotalTime = 4,
        OptEvent_EqualUseTime = 5,
    }
}
