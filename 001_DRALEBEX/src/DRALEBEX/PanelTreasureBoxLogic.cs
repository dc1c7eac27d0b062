/*
 * Opens and closes the treasure box panel in response to two panel notifications. The open command
 * shows the view on the second canvas and links it back to this logic; the close command runs
 * OnDestroy. Dispose runs once and unregisters both notifications.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class PanelTreasureBoxLogic : BasePanelLogic
    {
        private bool mIsDisposed = false;

        public override void Active()
        {
            // The view is fetched again on every open command, and the as cast means it has to be
            // a BasePanel for mLogic to be set.
            mView = UIPanelManager.ShowPanelByCanvas2("PanelTreasureBoxView") as BasePanel;
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_TREASURE_BOX_VIEW_OPEN", OnOpen);
            PanelEvents.notifier.Regist("PANEL_TREASURE_BOX_VIEW_CLOSE", OnClose);
        }

        public void RemoveEvent()
        {
            PanelEvents.notifier.Remove("PANEL_TREASURE_BOX_VIEW_OPEN", OnOpen);
            PanelEvents.notifier.Remove("PANEL_TREASURE_BOX_VIEW_CLOSE", OnClose);
        }

        private void OnOpen(ref EventArguments e)
        {
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            OnDestroy();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Dispose()
        {
            if (mIsDisposed) { return; }
            mIsDisposed = true;
            base.Dispose();
            RemoveEvent();
        }
    }
}
