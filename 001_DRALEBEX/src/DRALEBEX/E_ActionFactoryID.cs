namespace DRALEBEX
{
    /// <summary>
    /// Used by DrogozShutdown, KOpDrag, KOpDrogozAssailableBullet ....
    /// </summary>
    public static class E_ActionFactoryID
    {
        /// <summary>
        /// The list is not in numeric order. Check for a clash before adding an ID.
        /// </summary>
        public const int DRAG_CONTROL_ID = 1032;
        public const int DROGOZ_MULTI_BULLET_RANDOM_TARGET_ID = 3042;
        public const int EFFECT_DELAY_END = 1018;
        public const int DROGOZ_SHUTDOWN_ID = 3039;
        public const int DROGOZ_ASSAILABLE_BULLET_ID = 3037;
        public const int DROGOZ_ATTACK_BULLET_ID = 3038;
    }
}
