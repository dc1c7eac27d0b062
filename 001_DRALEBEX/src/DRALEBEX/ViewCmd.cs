namespace DRALEBEX
{
    /// <summary>
    /// Used by KernalTimer.
    /// </summary>
    public static class ViewCmd
    {
        public const int CrushAndFinish = 0;
    }
}
