namespace DRALEBEX
{
    /// <summary>
    /// 时机ID，与FireSpearInfo、CheckFlyAction的说明一致
    /// </summary>
    public enum E_EventPointLabel
    {
        TO_TARGET_HIT_ANY_SINGLE_EFFECT = 1,
        TO_TARGET_HIT_GROUND_SINGLE_EFFECT = 2,
        END_SIGN = 4,
        /// <summary>
        /// Sign shares the value 1 with TO_TARGET_HIT_ANY_SINGLE_EFFECT, so the two names compare
        /// equal.
        /// </summary>
        Sign = 1,
    }
}
