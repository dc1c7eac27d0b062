/*
 * Ends the step at the first PANEL_SELECT_HERO panel event, whatever its arguments. DoGuide
 * subscribes without calling the base DoGuide, and EndGuide unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class WaitSelectHeroGuideObserve : BaseViewGuideObserve
    {
        public WaitSelectHeroGuideObserve()
            : base()
        {
        }
        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
            // The handler is removed after base.EndGuide, on every path that ends the step.
            PanelEvents.notifier.Remove("PANEL_SELECT_HERO", OnSelectedHero);
        }

        protected override void DoGuide()
        {
            PanelEvents.notifier.Regist("PANEL_SELECT_HERO", OnSelectedHero);
        }

        void OnSelectedHero(ref EventArguments e)
        {
            EndGuide(true);
        }

    }
}
