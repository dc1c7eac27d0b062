namespace DRALEBEX
{
    /// <summary>
    /// Maps a configured promote type to its handler. Types with no handler, such as the raid
    /// entries and unknown values, return null, and the caller must skip them.
    /// </summary>
    public class PromotionFactory
    {
        public static IPromoteHandler Make(int type, int curGameMode)
        {
            IPromoteHandler handler = null;
            switch (type)
            {
                case (int)PromoteType.KILL:
                    handler = new PromotedByKill(curGameMode);
                    break;
                case (int)PromoteType.OCCUPY_SUPPLY_POINT:
                    handler = new PromotedDestroySupplyPoint(curGameMode);
                    break;
                case (int)PromoteType.DefenseInRaid:
                    break;
                case (int)PromoteType.DefenseCarExp:
                    handler = new PromotedEscortCarDefenExp(curGameMode);
                    break;
                case (int)PromoteType.AttackCarExp:
                    handler = new PromotedEscortCarAdvance(curGameMode);
                    break;
                case (int)PromoteType.AttackInRaid:
                    break;
                case (int)PromoteType.KILL_BOSS:
                    handler = new PromotedKillBoss(curGameMode); ;
                    break;
                case (int)PromoteType.Occupy_RATIO:
                    handler = new PromotedByOccupyRatio(curGameMode);
                    break;
                case (int)PromoteType.Occupy_SUCCEED:
                    handler = new PromotedByOccupySucced(curGameMode);
                    break;
                case (int)PromoteType.TIME:
                    handler = new PromotedByTime(curGameMode);
                    break;
                default:
                    break;
            }
            return handler;
        }
    }
}
