namespace DRALEBEX
{
    /// <summary>
    /// 界面发给内核的命令类型（KCmdBase.Type）
    /// </summary>
    public enum E_ViewToKernal
    {
        /// <summary>
        /// Numbering starts at 1, so a Type of 0 matches no command.
        /// </summary>
        ConnectServer = 1,
        GetAlterData = 2,
        GetFullStatus = 3,
    }
}
