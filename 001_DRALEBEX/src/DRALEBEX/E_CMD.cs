namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBuff.
    /// </summary>
    public static class E_CMD
    {
        /// <summary>
        /// Each string equals its own name and is matched exactly as written.
        /// </summary>
        public const string GET_HURT = "GET_HURT";
        public const string GET_BULLET_HURT = "GET_BULLET_HURT";
        public const string Buff_ChangeValue = "Buff_ChangeValue";
        public const string IS_CRITICLE = "IS_CRITICLE";
        public const string OTHER_HERO_SUFFER_HURT = "OTHER_HERO_SUFFER_HURT";
        public const string GET_HURT_ADD_UP = "GET_HURT_ADD_UP";
        public const string OVER_CURE = "OVER_CURE";
        public const string BUFF_OVERLYINGCOUNT_MAX = "BUFF_OVERLYINGCOUNT_MAX";
        public const string DEFENSE_DAMAGE = "DEFENSE_DAMAGE";
        public const string AMORE_POSUI = "AMORE_POSUI";
    }
}
