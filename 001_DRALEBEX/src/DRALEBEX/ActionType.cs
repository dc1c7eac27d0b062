namespace DRALEBEX
{
    /// <summary>
    /// 原子工厂ID，等于对应ActionInfo的mId
    /// </summary>
    public static class ActionType
    {
        public const int COP_BUFF_STATE = 1043;
        public const int O_BULLET_HIT_EFFECT = 2006;
        public const int O_BULLET_HP_PERCENT_HIT = 2049;
        public const int O_BULLET_MOVE_PERCENT_HIT = 2004;
        public const int O_CALCULATE_AVERAGE_HURT = 4015;
        public const int O_CALCULATE_BLOW_DIR = 2024;
        public const int O_CALCULATE_DPS_TO_BUFF = 4011;
        public const int O_CALCULATE_HURT_VALUE = 3007;
        public const int O_CALCULATE_INCLINATION = 2068;
        public const int O_CALCULATE_SIGN_BUFF = 2016;
        public const int O_CARD_EFFECT_STATE = 2034;
        /// <summary>
        /// Dead is 6, the same value as E_ActionTag.KOp_Dead and E_ActionType.Dead.
        /// </summary>
        public const int Dead = 6;
    }
}
