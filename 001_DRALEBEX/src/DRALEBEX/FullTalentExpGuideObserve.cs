/*
 * Instant guide step that raises the player's talent experience past its remaining amount and then
 * ends, whether or not a player was found.
 */
namespace DRALEBEX
{
    /// <summary> 培养值充满引导 </summary>
    public class FullTalentExpGuideObserve : InstantGuideObserve
    {
        public FullTalentExpGuideObserve()
            : base()
        {
        }

        protected override void DoGuide()
        {
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData != null && viewData.Player != null)
            {
                ViewEntityModel playerModel = viewData.Player.Model;
                // Adds one more than LeftExp, truncated to int; e.g. LeftExp 40 adds 41.
                VExtUtils.AddTalentExp(playerModel.Uid, (int)playerModel.UiInfo.LeftExp + 1);
            }
            EndGuide();
        }
    }
}
