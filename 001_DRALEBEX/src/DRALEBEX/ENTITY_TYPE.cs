namespace DRALEBEX
{
    /// <summary>
    /// Used by KMoveComponent, KPowerPointDeadComponent, KSupplyDeadComponent.
    /// </summary>
    public static class ENTITY_TYPE
    {
        public const int SKILL = 0;
        public const int BUILDING = 1;
        public const int CORE = 2;
    }
}
