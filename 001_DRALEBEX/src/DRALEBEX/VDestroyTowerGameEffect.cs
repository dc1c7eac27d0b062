namespace DRALEBEX
{
    /// <summary>
    /// End-of-battle effect for the three-road tower mode: its towers are the scene's castles
    /// (VCreateBossAndCastle.CreateThreeRoadDestroyTower), so it ends as the bastion modes do, on
    /// the first tower of the losing side.
    /// </summary>
    public class VDestroyTowerGameEffect : VBastionGameEffect
    {
    }
}
