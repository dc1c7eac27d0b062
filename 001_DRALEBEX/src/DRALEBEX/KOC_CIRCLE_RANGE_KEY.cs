namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCircleRange.
    /// </summary>
    public enum KOC_CIRCLE_RANGE_KEY
    {
        KC_CENTER = 0,
        KC_DESCENTITY = 1,
        KC_DESCLIST = 2,
        KC_EXCEPTLIST = 3,
        KC_POSITION = 4,
        KC_ROTATION = 5,
        KC_SCALE = 6,
    }
}
