namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpHeroMove, KOpHeroMoveVertical.
    /// </summary>
    public static class OpTimeEvent
    {
        public const int Event1 = 1;
        public const int Event2 = 2;
        public const int Event5 = 3;
        public const int Event7 = 4;
        public const int Event3 = 5;
        public const int Event4 = 6;
        public const int Event6 = 7;
    }
}
