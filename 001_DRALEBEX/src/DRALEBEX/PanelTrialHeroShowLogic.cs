/*
 * Shows the trial hero panel on the second canvas when "PANEL_TRIAL_HERO_SHOW" is raised, passing
 * along the object array carried by the event. Dispose removes the subscription once.
 */
using UnityEngine;
using System.Collections.Generic;
using proto;

namespace DRALEBEX
{
    public class PanelTrialHeroShowLogic : BasePanelLogic
    {
        object[] param;

        private bool mDisposed = false;

        public override void Active()
        {
            // The panel is shown only when GlobalData.CurGameState is 0 or 3. In any other state
            // the event is ignored and mView keeps its previous value.
            if (SimpleSingleton<DataManager>.Instance.GlobalData.CurGameState == 0u
                 || SimpleSingleton<DataManager>.Instance.GlobalData.CurGameState == 3u)
            {
                UIPanelManager.HideAllPanelInCanvas(false);
                mView = UIPanelManager.ShowPanelByCanvas2("PanelTrialHeroShow", param);
                mView.mLogic = this;
            }
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_TRIAL_HERO_SHOW", Open);
        }

        public void RemoveEvent()
        {
            PanelEvents.notifier.Remove("PANEL_TRIAL_HERO_SHOW", Open);
        }

        private void Open(ref EventArguments e)
        {
            if (e.param != null)
            {
                // Replaced only when the event has a param, so an open without one reuses the last
                // array; a non-array param sets it to null.
                param = e.param as object[];
            }
            Active();
        }

        public override void Update()
        {
        }

        /// <summary>
        /// Only hides the view, passing bOnClose through; the base ShutDown is not called.
        /// </summary>
        public override void ShutDown(bool bOnClose = true)
        {
            if (mView != null)
            {
                mView.HidePanel(bOnClose);
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Dispose()
        {
            if (this.mDisposed)
            {
                return;
            }
            this.mDisposed = true;
            base.Dispose();
            this.RemoveEvent();


        }
    }
}
