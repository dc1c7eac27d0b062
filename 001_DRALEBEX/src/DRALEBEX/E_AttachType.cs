namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpChainEffectBack, KOpRangleChecker.
    /// </summary>
    public enum E_AttachType
    {
        BEZIER_CURVE_TWO = 0,
        Slot = 1,
    }
}
