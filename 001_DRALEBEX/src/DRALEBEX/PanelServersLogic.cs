/*
 * Opens the same "PanelSelectServersView" as PanelSelectServersLogic, but in response to
 * "PANEL_OPEN_LOGIN_VIEW", registered straight on PanelEvents.notifier. Dispose only guards
 * against a second call and runs the base disposal.
 */
namespace DRALEBEX
{
    /// <summary>
    /// PanelServersLogic 逻辑控制器
    /// </summary>
    public class PanelServersLogic : BasePanelLogic
    {
        private bool mDisposed = false;

        #region Event Methods

        public override void Active()
        {
            // The view is linked back to this logic right after it is shown, on every open.
            mView = UIPanelManager.ShowPanel("PanelSelectServersView", null);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_OPEN_LOGIN_VIEW", Open);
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

        }
        #endregion Dispose
    }
}
