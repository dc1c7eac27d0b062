/*
 * Three-escort-tower variant that adds a current-link field; its reset clears only the two
 * progress ratios.
 */
namespace DRALEBEX
{
    public class KThreeEscortTowerGameModel : KEscortTowerGameModel
    {
        public THREE_ESCORT_TOWER_LINK_TYPE CurGameLink;

        public override void ResetData()
        {
            TeamARatio = LFixed.zero;
            TeamBRatio = LFixed.zero;
        }
    }
}
