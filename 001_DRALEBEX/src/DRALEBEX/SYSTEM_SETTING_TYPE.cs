namespace DRALEBEX
{
    /// <summary>
    /// Ids of the operation settings that SystemSetModel keeps (PbSetting ids).
    /// </summary>
    public enum SYSTEM_SETTING_TYPE
    {
        SET_ZHENDONG = 1,
        SET_SENSITIVITY = 2,
        SET_LOCKEHEFOCUS = 3,
        SET_OPERATINGSET_ASSIST = 4,
        SET_OPERATINGSET_TYPE = 5,
        SET_OPERATINESET_CASTING = 6,
        SET_OPERATINESET_CASTING_1 = 7,
    }
}
