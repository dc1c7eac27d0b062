namespace DRALEBEX
{
    /// <summary>
    /// Used by KSkillPowerInfo.
    /// </summary>
    public static class KPowerLogicType
    {
        /// <summary>
        /// Plain int codes; the values 0 to 5 must stay distinct.
        /// </summary>
        public const int Hurt = 0;
        public const int Cure = 1;
        public const int Hit = 2;
        public const int KillEnemy = 3;
        public const int Time = 4;
        public const int Reload = 5;
    }
}
