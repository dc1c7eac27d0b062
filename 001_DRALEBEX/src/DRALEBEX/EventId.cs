namespace DRALEBEX
{
    /// <summary>
    /// Used by KVExpChangedData, KVFoWRevealerInfo, KVHideInfo ....
    /// </summary>
    public static class EventId
    {
        public const int SkillUse = 0;
        public const int SkillSender = 1;
        public const int RandomBulletMove = 2;
        public const int HurtEffect = 3;
        public const int HideInfo = 4;
        public const int SkillForceStop = 5;
        public const int ResetGameControl = 6;
        public const int MaeveCameraEffect = 7;
        public const int ExpChanged = 8;
    }
}
