namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBuff.
    /// </summary>
    public static class E_CMD
    {
        public const int GET_HURT = 0;
        public const int GET_BULLET_HURT = 1;
        public const int Buff_ChangeValue = 2;
        public const int IS_CRITICLE = 3;
        public const int OTHER_HERO_SUFFER_HURT = 4;
        public const int GET_HURT_ADD_UP = 5;
        public const int OVER_CURE = 6;
        public const int BUFF_OVERLYINGCOUNT_MAX = 7;
        public const int DEFENSE_DAMAGE = 8;
        public const int AMORE_POSUI = 9;
    }
}
