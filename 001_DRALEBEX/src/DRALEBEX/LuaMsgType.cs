namespace DRALEBEX
{
    /// <summary>
    /// Messages between the main screen and Lua (LuaMsgPipe); the name is the message.
    /// </summary>
    public enum LuaMsgType
    {
        ExcuteNextStep,
        OPEN_MAIN_VIEW,
    }
}
