namespace DRALEBEX
{
    /// <summary>
    /// Chat settings of the chat screens.
    /// </summary>
    public static class ColorConfigExt
    {
        /// <summary>
        /// The background of a chat line, by the message's chat type (EChatType: all is 2, friend
        /// is 5, small speaker is 7) and 0 and 9 for the player's own lines (ChatItem.SetMsgItemState).
        /// </summary>
        public enum CHANNEL_TYPE : uint
        {
            SELF = 0,
            ALL = 2,
            FRIEND = 5,
            MUTUAL = 7,
            CROSS = 9,
        }
    }
}
