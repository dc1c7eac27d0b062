namespace TDShow
{
    /// <summary>
    /// Store big types and item types of the hero and skin store rows.
    /// </summary>
    public static class STORE_HERO_NATURAL
    {
        public const int BUY_TYPE_HERO = 1;
        public const int BUY_TYPE_SKIN = 2;
        public const int STORE_TYPE_HERO = 1;
        public const int STORE_TYPE_SKIN = 2;
    }
}
