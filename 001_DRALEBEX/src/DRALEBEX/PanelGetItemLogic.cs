/*
 * Opens the get-item panel. When a "PANEL_GETITEM_OPEN" event arrives, OnOpen stores the item name
 * and count from the event, and Active shows "PanelGetItemView" with those two values and links
 * the view back to this logic. Dispose runs its body only once and unregisters the event handler.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class PanelGetItemLogic : BasePanelLogic
    {
        public PanelGetItemLogic() : base() { }
        private int mItemName;
        private int mItemNum;
        bool mDisposed = false;

        public override void Active()
        {
            object[] _param1 = { mItemName, mItemNum };
            mView = UIPanelManager.ShowPanel("PanelGetItemView", _param1);
            mView.mLogic = this;
        }
        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_GETITEM_OPEN", OnOpen);
        }
        /// <summary>
        /// e.param must be an int[] of at least two elements: [0] is the item name and [1] is the
        /// count. The "as" cast gives null for any other type, and the indexing below would then
        /// throw.
        /// </summary>
        void OnOpen(ref EventArguments e)
        {
            int[] param = e.param as int[];
            mItemName = param[0];
            mItemNum = param[1];
            Active();
        }
        public override void OnDestroy() { base.OnDestroy(); }
        public override void Update() { base.Update(); }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            base.Dispose();
            if (PanelEvents.notifier != null)
            {
                PanelEvents.notifier.Remove("PANEL_GETITEM_OPEN", OnOpen);
            }

        }
    }
}
