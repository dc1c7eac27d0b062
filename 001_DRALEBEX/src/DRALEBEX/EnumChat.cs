namespace DRALEBEX
{
    /// <summary>
    /// Text ids of the chat screens' fixed strings, each named by its id in the text table.
    /// </summary>
    public static class EnumChat
    {
        public const int MsgStr3022 = 3022;
        public const int MsgStr3030 = 3030;
        public const int MsgStr3031 = 3031;
    }
}
