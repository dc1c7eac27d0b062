/*
 * Opens and closes the recharge panel in response to panel events. InitEvent registers the open
 * and close handlers and Dispose removes them through RemoveEvent. OnOpen shows the view through
 * UIPanelManager and links it back to this logic.
 */
using proto;

#region

using UnityEngine;

#endregion

namespace DRALEBEX
{
    public class PanelRechargeLogic : BasePanelLogic
    {
        public override void Active()
        {
            mView = UIPanelManager.ShowPanel("PanelRechargeView", null);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_RECHARGE_OPEN", OnOpen);
            // The close event name carries _VIEW_, unlike the open event; RemoveEvent must use the
            // same strings.
            PanelEvents.notifier.Regist("PANEL_RECHARGE_VIEW_CLOSE", OnClose);
        }

        public void RemoveEvent()
        {
            PanelEvents.notifier.Remove("PANEL_RECHARGE_OPEN", OnOpen);
            PanelEvents.notifier.Remove("PANEL_RECHARGE_VIEW_CLOSE", OnClose);
        }

        private bool mIsDisposed = false;

        public override void Update()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        void OnOpen(ref EventArguments e)
        {
            this.Active();
        }

        void OnClose(ref EventArguments e)
        {
            Debug.LogWarning("隐藏充值面板");
            // Closing calls only OnDestroy, so the registrations stay and a later open event shows
            // the panel again.
            this.OnDestroy();
        }

        public override void Dispose()
        {
            // The guard makes Dispose, and with it RemoveEvent, run once.
            if (mIsDisposed) { return; }
            mIsDisposed = true;

            base.Dispose();
            RemoveEvent();
        }
    }
}
