namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpRangleChecker, KOpRangleCheckerExt, KOpRecoverOffArmor.
    /// </summary>
    public static class E_AtomType
    {
        public const int AT_KRANGLE_CHECKER_EXT = 1020;
        public const int AT_RECOVER_OFFARMOR = 1027;
        public const int AT_RANGLE_CHECKER = 1019;
    }
}
