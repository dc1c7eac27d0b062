namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCheckIsStrengthPower, KOpCheckMoving, KOpCheckNumberInRange ....
    /// </summary>
    public static class EActionType
    {
        /// <summary>
        /// The list is unsorted. Check that each value is unique before adding one.
        /// </summary>
        public const int KOpCheckNumberInRange = 2069;
        public const int KOpCheckSkillCDState = 2072;
        public const int KOpCheckPowerRecover = 4012;
        public const int KOpCheckPower = 2081;
        public const int KOpCheckIsStrengthPower = 2067;
        public const int KOpCheckMoving = 2073;
        public const int KOpCheckvalue = 2097;
        public const int KOpCheckStorage = 2080;
        public const int KOpCheckPowerPassive = 4006;
        public const int KOpCheckOverCure = 1061;
    }
}
