namespace DRALEBEX
{
    /// <summary>
    /// Honour ranks of one battle stat on the personal result screen, best first; ranks 0 to 2 are
    /// the ones that GetBattleHonorSpriteByRank gives their own icons.
    /// </summary>
    public enum eHonorRank
    {
        SSS = 0,
        S = 1,
        A = 2,
    }
}
