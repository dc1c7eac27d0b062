namespace DRALEBEX
{
    /// <summary>
    /// Used by PanelBattleViewCasualties: the kinds of a fallen unit whose icon the kill list shows, as
    /// byte constants of E_KernalEntityType (ViewEntityModel.EntityType holds those).
    /// </summary>
    public static class EntityType
    {
        public const byte EntityType_Monster = E_KernalEntityType.BOSS;
        public const byte EntityType_AI = E_KernalEntityType.PAWN;
        public const byte EntityType_Robot = E_KernalEntityType.SUMMON;
        public const byte EntityType_Hero = E_KernalEntityType.HERO;
    }
}
