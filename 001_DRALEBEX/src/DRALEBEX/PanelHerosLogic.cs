/*
 * Drives the heroes list panel. PANEL_HERO_OPEN shows the view, and UPDATE_PLAYER_INFO rebuilds
 * its hero list when the view is open. Dispose removes both listeners once and skips the removal
 * if PanelEvents.notifier is null.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class PanelHerosLogic : BasePanelLogic
    {
        bool mDisposed = false;

        public PanelHerosLogic()
        {
        }

        public override void Active()
        {
            mView = UIPanelManager.ShowPanel("PanelHerosView", null);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_HERO_OPEN", OnOpen);
            PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", UpdatePlayerInfo);

        }

        void OnOpen(ref EventArguments e)
        {

            Active();
        }

        /// <summary>
        /// Ignored while the panel is closed or before Active has set mView.
        /// </summary>
        void UpdatePlayerInfo(ref EventArguments e)
        {
            if (mView != null && mView.IsOpen())
            {
                PanelHerosView herosView = mView as PanelHerosView;
                herosView.UpdateHerosList();
            }
        }

        public override void Update()
        {

        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// mDisposed makes repeat calls return before base.Dispose runs again.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            base.Dispose();
            if (PanelEvents.notifier != null)
            {
                PanelEvents.notifier.Remove("PANEL_HERO_OPEN", OnOpen);
                PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", UpdatePlayerInfo);


            }

        }
    }
}
