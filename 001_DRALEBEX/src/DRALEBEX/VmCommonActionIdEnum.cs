namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCircleRange, KOpComboValue, KOpCommonAcceptEvent.
    /// </summary>
    public static class VmCommonActionIdEnum
    {
        public const int COMMON_ID_1004 = 1004;
        public const int COMMON_ID_99 = 99;
        public const int COMMON_ID_4002 = 4002;
        public const int COMMON_ID_1047 = 1047;
    }
}
