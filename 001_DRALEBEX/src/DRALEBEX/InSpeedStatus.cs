namespace DRALEBEX
{
    /// <summary>
    /// Used by KernalEntityModel.
    /// </summary>
    public static class InSpeedStatus
    {
        public const int None = 0;
    }
}
