namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpRangleChecker, KOpRangleCheckerExt, KOpRecoverOffArmor.
    /// </summary>
    public enum E_Timing
    {
        OnSelfFindFirstTarget = 1,
        OnSelfNotFindTarget = 2,
        OnSelfAtomFinish = 3,
        OnCheckerEnd = 4,
        OnCheckeObAndGrass = 5,
        OnCheckeOb = 6,
        OnNOCheckeOb = 7,
        OnNOCheckeObAndGrass = 8,
        OnSelfFindTarget = 9,
        OnBuffEnd = 10,
        OnSelfOut = 11,
        OnSelfIn = 12,
    }
}
