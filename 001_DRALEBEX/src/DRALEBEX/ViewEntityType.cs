namespace DRALEBEX
{
    /// <summary>
    /// Killer and assister kinds as the battle notes read them from ViewEntity.EntityType: the
    /// kernel kinds, under the names the view gives them.
    /// </summary>
    public enum ViewEntityType
    {
        Player = E_KernalEntityType.PAWN,
        BlackHole = E_KernalEntityType.BOSS,
        BHBlackHole = E_KernalEntityType.BASTION,
        Robot = E_KernalEntityType.HERO,
    }
}
