namespace DRALEBEX
{
    /// <summary>
    /// Used by KCreateHeroEntities, KCreatePhysWorld, KGameScene ....
    /// </summary>
    public enum E_CS_TYPE
    {
        CS_CREATE_LEVEL_ENTITIES = 0,
        CS_CREATE_PHYSWORLD = 1,
        CS_BATTLEREPORT = 2,
        CS_LOAD_SEQUENCE = 3,
    }
}
