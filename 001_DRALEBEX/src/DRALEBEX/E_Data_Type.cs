namespace DRALEBEX
{
    /// <summary>
    /// Used by KEntityManager, which sorts the entities by their kind (KernalEntity.EntityType), so
    /// these are the kinds as E_KernalEntityType numbers them: heroes, summons, skills and shields
    /// in their own containers, the map's other kinds (the bastion as BaseZone, which
    /// GetBastionEntity looks for) together.
    /// </summary>
    public enum E_Data_Type
    {
        BaseZone = E_KernalEntityType.BASTION,
        Hero = E_KernalEntityType.HERO,
        Summon = E_KernalEntityType.SUMMON,
        SkillEntity = E_KernalEntityType.SKILL,
        Shield = E_KernalEntityType.SHIELD,
        NpcZone = E_KernalEntityType.CAR,
        Magic = E_KernalEntityType.STONE,
        MonsterZone = E_KernalEntityType.BOSS,
        SummonZone = E_KernalEntityType.SUPPLY,
        DropItemEntity = E_KernalEntityType.POWERPACK,
        TornadoZone = E_KernalEntityType.POWERPOINT,
        BuffZone = E_KernalEntityType.BUFF,
    }
}
