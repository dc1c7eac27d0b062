/*
 * Escort-tower mode model built on the occupy-mode scene state; its reset clears only both teams'
 * progress ratios.
 */
namespace DRALEBEX
{
    public class KEscortTowerGameModel : KOccupyGameSceneModel
    {
        public override void ResetData()
        {
            TeamARatio = LFixed.zero;
            TeamBRatio = LFixed.zero;
        }
    }
}
