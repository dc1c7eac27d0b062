namespace DRALEBEX
{
    /// <summary>
    /// 触发列表的操作状态，即CmdSkillCtrl.CtrlState（ESkillPerformCtrlState）
    /// </summary>
    public enum eSkTriggerType
    {
        /// <summary>
        /// The values mirror ESkillPerformCtrlState, so casting between the two keeps the meaning.
        /// </summary>
        PointDown = (int)ESkillPerformCtrlState.DOWN,
        Release = (int)ESkillPerformCtrlState.UP,
        Continuous = (int)ESkillPerformCtrlState.UPDATE,
        Cancel = (int)ESkillPerformCtrlState.CANCEL,
    }
}
