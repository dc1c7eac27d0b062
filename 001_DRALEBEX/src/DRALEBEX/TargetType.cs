namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpFindTarget, KOpFireSpear.
    /// </summary>
    public static class TargetType
    {
        /// <summary>
        /// Zero is a real target type here, so zero cannot stand for "no target".
        /// </summary>
        public const int SummonedActor = 0;
        public const int FixedActor = 1;
        public const int BossActor = 2;
        public const int ScorePoint = 3;
        public const int RectBarrier = 4;
        public const int CityCenter = 5;
    }
}
