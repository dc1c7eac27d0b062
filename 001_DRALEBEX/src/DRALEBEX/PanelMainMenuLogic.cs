/*
 * Logic for the main menu panel. The PANEL_OPEN_BATTLE_MAINMENU event shows the view through
 * ShowPanelByCanvas2 and links it back to this logic, and Dispose unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class PanelMainMenuLogic : BasePanelLogic
    {
        private bool mDispose;

        public PanelMainMenuLogic()
        {

        }

        public override void Active()
        {
            mView = UIPanelManager.ShowPanelByCanvas2(UI_PANEL_NAME.PANEL_MAIN_MENU_VIEW);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            // The constructor does not call this method, so the panel opens on the event only
            // after a caller has run InitEvent.
            PanelEvents.notifier.Regist(PanelEvents.PANEL_OPEN_BATTLE_MAINMENU, OnOpen);
        }

        private void RemoveEvent()
        {
            PanelEvents.notifier.Remove(PanelEvents.PANEL_OPEN_BATTLE_MAINMENU, OnOpen);
        }

        private void OnOpen(ref EventArguments e)
        {
            Active();
        }

        public override void Update()
        {
        }


        /// <summary>
        /// Only the first call runs base cleanup and removes the subscription; later calls return
        /// at once.
        /// </summary>
        public override void Dispose()
        {
            if (mDispose == false)
            {
                mDispose = true;
            }
            else
            {
                return;
            }
            base.Dispose();
            RemoveEvent();
        }
    }
}
