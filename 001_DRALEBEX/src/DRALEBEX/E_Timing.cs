namespace DRALEBEX
{
    /// <summary>
    /// 范围检测的时机ID，与RangleChecker(Ext)ActionInfo、RecoverOffArmorActionInfo的说明一致
    /// </summary>
    public enum E_Timing
    {
        OnSelfIn = 1,
        OnSelfOut = 2,
        OnSelfAtomFinish = 3,
        OnSelfFindFirstTarget = 4,
        OnSelfNotFindTarget = 5,
        /// <summary>
        /// OnCheckerEnd and OnBuffEnd reuse 1 and OnSelfFindTarget reuses 2, because they belong to
        /// other atoms' numbering.
        /// </summary>
        OnCheckerEnd = 1,
        OnSelfFindTarget = 2,
        OnCheckeOb = 6,
        OnNOCheckeOb = 7,
        OnCheckeObAndGrass = 8,
        OnNOCheckeObAndGrass = 9,
        OnBuffEnd = 1,
    }
}
