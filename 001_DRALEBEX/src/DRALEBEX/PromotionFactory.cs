/*
 * Turns a promotion exp mode id into its handler and passes the game mode to the handler's
 * constructor. Ids with no handler return null, which KPromotion skips when building its list.
 */
namespace DRALEBEX
{
    public class PromotionFactory
    {
        public static IPromoteHandler Make(int type, int curGameMode)
        {
            IPromoteHandler handler = null;
            switch (type)
            {
                case E_Promotion_Game_Exp_Mode.KILL_HERO:
                    handler = new PromotedByKill(curGameMode);
                    break;
                case E_Promotion_Game_Exp_Mode.DESTROY_SUPPLY_POINT:
                    handler = new PromotedDestroySupplyPoint(curGameMode);
                    break;
                // ESCORT_CAR_CONTEND and ESOCRT_ARRIVE_TERMINAL create nothing, the same as
                // unknown ids.
                case E_Promotion_Game_Exp_Mode.ESCORT_CAR_CONTEND:
                    break;
                // ESCORT_CAR_B_DISTANCE builds PromotedEscortCarDefenExp and ESCORT_CAR_F_DISTANCE
                // builds PromotedEscortCarAdvance; each tags the exp it grants with the id that
                // created it.
                case E_Promotion_Game_Exp_Mode.ESCORT_CAR_B_DISTANCE:
                    handler = new PromotedEscortCarDefenExp(curGameMode);
                    break;
                case E_Promotion_Game_Exp_Mode.ESCORT_CAR_F_DISTANCE:
                    handler = new PromotedEscortCarAdvance(curGameMode);
                    break;
                case E_Promotion_Game_Exp_Mode.ESOCRT_ARRIVE_TERMINAL:
                    break;
                case E_Promotion_Game_Exp_Mode.KILL_BOSS:
                    handler = new PromotedKillBoss(curGameMode); ;
                    break;
                case E_Promotion_Game_Exp_Mode.OCCUPY_POINT_RATIO:
                    handler = new PromotedByOccupyRatio(curGameMode);
                    break;
                case E_Promotion_Game_Exp_Mode.OCCUPY_SUCCEED:
                    handler = new PromotedByOccupySucced(curGameMode);
                    break;
                case E_Promotion_Game_Exp_Mode.TIME:
                    handler = new PromotedByTime(curGameMode);
                    break;
                default:
                    break;
            }
            return handler;
        }
    }
}
