namespace DRALEBEX
{
    /// <summary>
    /// 位移原子的时机ID，与HeroMoveActionInfo的说明一致
    /// </summary>
    public static class OpTimeEvent
    {
        /// <summary>
        /// Plain ints with no range check; a value outside 1 to 7 matches none of these.
        /// </summary>
        public const int Event1 = 1;
        public const int Event2 = 2;
        public const int Event3 = 3;
        public const int Event4 = 4;
        public const int Event5 = 5;
        public const int Event6 = 6;
        public const int Event7 = 7;
    }
}
