namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBuff.
    /// </summary>
    public static class MaterialIndexConst
    {
        public const int Blacken = 0;
        public const int Transparent = 1;
    }
}
