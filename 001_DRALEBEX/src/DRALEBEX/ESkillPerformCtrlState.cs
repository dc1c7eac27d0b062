namespace DRALEBEX
{
    /// <summary>
    /// 技能按钮的操作状态（CmdSkillCtrl.CtrlState）：0按下，1抬起，2移动
    /// </summary>
    public enum ESkillPerformCtrlState
    {
        /// <summary>
        /// DOWN is 0, so an unset state reads as DOWN, not NONE.
        /// </summary>
        DOWN = 0,
        UP = 1,
        UPDATE = 2,
        CANCEL = 3,
        PRESS = 4,
        SECONDARY_ON = 5,
        NONE = 6,
    }
}
