namespace DRALEBEX
{
    /// <summary>
    /// GlobalFunction.SendMatchReq's command: 0 starts matching, 1 cancels it (as the invitation
    /// screen sends while matching).
    /// </summary>
    public enum EMatchCmd
    {
        MATCH_CMD_CANCEL = 1,
    }
}
