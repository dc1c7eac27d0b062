/*
 * Opens the competitive result panel when PANEL_COMPETITIVE_RESULT fires, passing the event's
 * ClientGameFinalReport to the view as its only parameter. The report stays in a field between
 * Open and Active. Dispose runs once: it detaches the handler and clears the report.
 */
using proto;
using UnityEngine;

namespace DRALEBEX
{
    public class PanelCompetitveResultLogic : BasePanelLogic
    {
        private proto.ClientGameFinalReport mGameEndData;

        private bool mDisposed;

        public PanelCompetitveResultLogic() { }

        public override void Active()
        {
            object[] par = new object[] { mGameEndData };
            mView = UIPanelManager.ShowPanelByCanvas2("PanelCompetitveResultView", par);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_COMPETITIVE_RESULT", Open);
        }
        public void RemoveEvent()
        {
            PanelEvents.notifier.Remove("PANEL_COMPETITIVE_RESULT", Open);
        }

        private void Open(ref EventArguments e)
        {
            // The as cast gives null when param is of another type, and the view then receives
            // null as its parameter.
            mGameEndData = e.param as ClientGameFinalReport;
            Active();
        }


        public override void Update() { }

        public override void OnDestroy() { base.OnDestroy(); }

        public override void Dispose()
        {
            if( !mDisposed )
            {
                mDisposed = true;
                base.Dispose();

                RemoveEvent();
                mGameEndData = null;
            }
        }
    }
}
