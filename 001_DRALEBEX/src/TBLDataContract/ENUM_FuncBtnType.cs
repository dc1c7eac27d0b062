namespace TBLDataContract
{
    /// <summary>
    /// The function buttons that a newly opened mode can lead to (PanelNewModeOpenView).
    /// </summary>
    public enum ENUM_FuncBtnType
    {
        FRIEND_VIEW = 1,
        STORE_VIEW = 2,
        YUANXIAO = 3,
    }
}
