namespace DRALEBEX
{
    /// <summary>
    /// Used by KSkCancel, KSkContinueShoot, KSkPointDownShoot ....
    /// </summary>
    public enum ESkillPerformCtrlState
    {
        UP = 1,
        DOWN = 0,
        CANCEL = 3,
        NONE = 4,
        UPDATE = 2,
        PRESS = 5,
        SECONDARY_ON = 6,
    }
}
