/*
 * Ends the step when a panel whose GetPanelID returns 27 closes. DoGuide subscribes to
 * PANEL_CLOSE_NOTIFY without calling the base DoGuide, each close event is checked, and EndGuide
 * unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 等待升级界面关闭
    /// </summary>
    public class WaitLevelUpPanelCloesGuideObserve : BaseViewGuideObserve
    {
        public WaitLevelUpPanelCloesGuideObserve()
            : base()
        {
        }
        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
            PanelEvents.notifier.Remove("PANEL_CLOSE_NOTIFY", OnCloseLevelUpPanel);
        }
        protected override void DoGuide()
        {
            PanelEvents.notifier.Regist("PANEL_CLOSE_NOTIFY", OnCloseLevelUpPanel);
        }

        private void OnCloseLevelUpPanel(ref EventArguments e)
        {
            // The event's param is read as the BasePanel that closed.
            BasePanel closePanel = e.param as BasePanel;

            if (closePanel.GetPanelID() == 27)
            {
                EndGuide(true);
            }
        }




    }
}
