namespace DRALEBEX
{
    /// <summary>
    /// Used by KBastionHitLogic.
    /// </summary>
    public static class E_EventType
    {
        public const int E_Event_Bastion_FightingBattery = 0;
    }
}
