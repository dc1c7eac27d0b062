/*
 * Pauses the player's talent experience by calling SetTalentExpPause with true, then ends the
 * guide immediately. Missing view data, player or model skips only the pause.
 */
namespace DRALEBEX
{
    public class TalentStopGuideObserve : InstantGuideObserve
    {
        public TalentStopGuideObserve()
        {

        }
        protected override void DoGuide()
        {
            GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (gameViewData != null && gameViewData.Player != null)
            {
                ViewEntityModel playerModel = gameViewData.Player.Model;
                if (playerModel != null)
                {
                    VExtUtils.SetTalentExpPause(playerModel.Uid, true);
                }
            }
            this.EndGuide(true);
        }
    }
}
