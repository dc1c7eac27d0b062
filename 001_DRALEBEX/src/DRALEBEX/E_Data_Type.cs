namespace DRALEBEX
{
    /// <summary>
    /// Used by KEntityManager.
    /// </summary>
    public enum E_Data_Type
    {
        BaseZone = 0,
        Hero = 1,
        Summon = 2,
        SkillEntity = 3,
        Shield = 4,
        NpcZone = 5,
        Magic = 6,
        MonsterZone = 7,
        SummonZone = 8,
        DropItemEntity = 9,
        TornadoZone = 10,
        BuffZone = 11,
    }
}
