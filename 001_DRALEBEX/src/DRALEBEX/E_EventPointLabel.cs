namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpFireSpear, KOpFlyDis.
    /// </summary>
    public enum E_EventPointLabel
    {
        TO_TARGET_HIT_ANY_SINGLE_EFFECT = 1,
        TO_TARGET_HIT_GROUND_SINGLE_EFFECT = 2,
        END_SIGN = 3,
        Sign = 4,
    }
}
