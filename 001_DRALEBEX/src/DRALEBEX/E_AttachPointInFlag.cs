namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpDeathCountBombMove.
    /// </summary>
    public static class E_AttachPointInFlag
    {
        public const int BindOffset = 0;
        public const int DirFollowTarget = 1;
    }
}
