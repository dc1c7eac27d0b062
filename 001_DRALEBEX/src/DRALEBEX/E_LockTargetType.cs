namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpFindTargetByList.
    /// </summary>
    public static class E_LockTargetType
    {
        public const int FindMinHp = 0;
        public const int FindMinHpPercentage = 1;
    }
}
