namespace DRALEBEX
{
    /// <summary>
    /// Function ids of the main screen's bottom buttons: each is both the X_FunctionOpen mode that
    /// IsModeOpened checks and the panel id that OpenModelByCheckCondition opens (as
    /// FuncOpenUtils.IsFunctionOpen numbers them).
    /// </summary>
    public enum SystemModeEnum
    {
        SYSTEM_ID_FRIEND = 11,
        SYSTEM_ID_HERO = 12,
        SYSTEM_ID_MAIL = 14,
        SYSTEM_ID_EQUIP = 16,
        SYSTEM_ID_ACHIEVEMENT = 21,
        SYSTEM_ID_STORE = 22,
        SYSTEM_ID_RUNE = 25,
    }
}
