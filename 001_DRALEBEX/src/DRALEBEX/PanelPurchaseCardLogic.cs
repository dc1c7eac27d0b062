/*
 * Opens the purchase-card panel on request: a PANEL_PURCHASECARD_OPEN event carries the card id,
 * which is stored and passed to the view shown on the second canvas. The view is then linked back
 * to this logic. Dispose removes the event listener, and only on its first call.
 */
using System.Collections.Generic;

namespace DRALEBEX{
    public class PanelPurchaseCardLogic : BasePanelLogic{
        //权限卡ID
        private int CardId;

        private bool IsDisposed = false;

        public override void Active()
        {
            object[] param = { CardId };
            mView = UIPanelManager.ShowPanelByCanvas2("PanelPurchaseCardView" , param);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist(PanelEvents.PANEL_PURCHASECARD_OPEN , Open);
        }

        private void Open(ref EventArguments e)
        {
            // The event payload must be an IntValue; its int conversion becomes the id passed to
            // the view.
            CardId = (int)(e.param as IntValue);
            Active();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Update()
        {

        }

        public override void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            IsDisposed = true;

            base.Dispose();

            PanelEvents.notifier.Remove(PanelEvents.PANEL_PURCHASECARD_OPEN, Open);
        }
    }
}
