namespace DRALEBEX
{
    /// <summary>
    /// The event kinds that the kernel sends to the view by these names: each is the kind's type
    /// byte, as E_EventDataType numbers it and the view's pools read it back.
    /// </summary>
    public static class EventId
    {
        public const int SkillUse = E_EventDataType.KVSkillUse;
        public const int SkillSender = E_EventDataType.KVSkillSender;
        public const int RandomBulletMove = E_EventDataType.RandomBulletMoveData;
        public const int HurtEffect = E_EventDataType.HurtEffectData;
        public const int HideInfo = E_EventDataType.KVHideInfo;
        public const int SkillForceStop = E_EventDataType.KVSkillForceStop;
        public const int ResetGameControl = E_EventDataType.ResetGameControl;
        public const int MaeveCameraEffect = E_EventDataType.MaeveCameraEffectData;
        public const int ExpChanged = E_EventDataType.KVExpChanged;
    }
}
