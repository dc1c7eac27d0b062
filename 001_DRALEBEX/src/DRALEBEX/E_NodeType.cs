namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBastionBomb, KOpBombActive, KOpBombExitHiding ....
    /// </summary>
    public static class E_NodeType
    {
        public const int KOpBombActive = 3047;
        public const int KOpBastionBomb = 3045;
        public const int KOpBombExitHiding = 3046;
        public const int KOpBombKingPassiveness = 3014;
    }
}
