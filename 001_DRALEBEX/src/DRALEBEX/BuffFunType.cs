namespace DRALEBEX
{
    /// <summary>
    /// Used by KHideInfo, KHpInfo.
    /// </summary>
    public static class BuffFunType
    {
        /// <summary>
        /// StopDeath is 0, the value of an unset int.
        /// </summary>
        public const int StopDeath = 0;
        public const int Shield = 1;
        public const int AssistDefense = 2;
        public const int HurtThresholdSub = 3;
        public const int LoseBloodReduce = 4;
        public const int LowestHp = 5;
        public const int LockTarget = 6;
        public const int AntiHiding = 7;
    }
}
