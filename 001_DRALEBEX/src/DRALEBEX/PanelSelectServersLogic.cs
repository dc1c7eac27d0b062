/*
 * Shows "PanelSelectServersView" whenever "PANEL_SERVERS_OPEN" is raised and links the view back
 * to this logic. The subscription is held in mES, so RemoveEvent, called from Dispose, can take it
 * back. Dispose runs only once because of mDisposed.
 */
namespace DRALEBEX
{
    /// <summary>
    /// PanelSelectServersLogic 逻辑控制器
    /// </summary>
    public class PanelSelectServersLogic : BasePanelLogic
    {
        private bool mDisposed = false;
        private PanelEventSystem mES = new PanelEventSystem();

        #region Event Methods

        public override void Active()
        {
            // ShowPanel runs on every event, so each raise reopens the view with no parameters and
            // relinks mLogic.
            mView = UIPanelManager.ShowPanel("PanelSelectServersView", null);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            mES.GetNotifier(PanelEvents.notifier).Add("PANEL_SERVERS_OPEN", Open);
        }
        public void RemoveEvent()
        {
            mES.GetNotifier(PanelEvents.notifier).Remove("PANEL_SERVERS_OPEN", Open);
        }


        private void Open(ref EventArguments e)
        {
            Active();
        }

        public override void Update()
        {
        }
        #endregion Event Methods


        #region BasePanelLogic implementation

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        #endregion BasePanelLogic implementation


        #region Dispose

        public override void Dispose()
        {
            if (this.mDisposed)
            {
                return;
            }
            this.mDisposed = true;
            base.Dispose();
            this.RemoveEvent();


            this.mES = DisposeExt.TryDispose(this.mES);
        }
        #endregion Dispose
    }
}
