/*
 * Resumes the player's talent experience by calling SetTalentExpPause with false, then ends the
 * guide immediately. With no view data, player or model, it only ends the guide.
 */
namespace DRALEBEX
{
    public class TalentStartGuideObserve : InstantGuideObserve
    {
        public TalentStartGuideObserve()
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
                    VExtUtils.SetTalentExpPause(playerModel.Uid, false);
                }
            }
            this.EndGuide(true);
        }
    }
}
