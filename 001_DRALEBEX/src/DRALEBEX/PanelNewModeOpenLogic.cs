/*
 * Opens the new-mode notice panel whenever PANEL_OPEN_NEW_MODE_NOTIFIER fires, passing the mode id
 * from the event as the view's only parameter. mAddedEvent keeps the handler registered at most
 * once, and Dispose removes it once.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class PanelNewModeOpenLogic : BasePanelLogic
    {
        private int mModeId;
        private bool mAddedEvent;

        private bool mDisposed;

        public PanelNewModeOpenLogic() { }

        public override void Active()
        {
            object[] par = new object[] { mModeId };
            mView = UIPanelManager.ShowPanel("PanelNewModeOpenView", par);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            if (!mAddedEvent)
            {
                mAddedEvent = true;
                PanelEvents.notifier.Regist("PANEL_OPEN_NEW_MODE_NOTIFIER", OnOpen);
            }
        }

        private void RemoveEvent()
        {
            if (mAddedEvent)
            {
                mAddedEvent = false;
                PanelEvents.notifier.Remove("PANEL_OPEN_NEW_MODE_NOTIFIER", OnOpen);
            }
        }

        void OnOpen(ref EventArguments e)
        {
            // The IntValue param is cast to int, and the view later reads it back as its int key.
            mModeId = (int)(e.param as IntValue);
            Active();
        }

        public override void Update() { }

        public override void OnDestroy() { base.OnDestroy(); }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            RemoveEvent();
        }
    }
}
