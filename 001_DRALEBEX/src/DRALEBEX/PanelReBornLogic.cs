/*
 * Shows the rebirth panel once the local player is dead and the wait time has reached zero. It
 * polls from the battle late timer instead of listening for an event. The view opens with
 * ShowPanelByCanvas2 in eSteamUI mode and with ShowPanel otherwise.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class PanelReBornLogic : BasePanelLogic
    {

        private bool mDisposed;

        public PanelReBornLogic()
        {

        }

        public override void Active()
        {
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
            {
                mView = UIPanelManager.ShowPanelByCanvas2(UI_PANEL_NAME.PANEL_REBORN_VIEW);
            }
            else
            {
                mView = UIPanelManager.ShowPanel(UI_PANEL_NAME.PANEL_REBORN_VIEW);
            }
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnUpdate);
        }

        /// <summary>
        /// Runs on each late-timer tick. Active is called only when no view exists or the view is
        /// closed, so an open panel is not reopened. The method always returns false.
        /// </summary>
        private bool OnUpdate(float t)
        {
            var viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (null != viewData)
            {
                var player = viewData.Player;
                if (player != null && player.Model != null && player.Model.IsDead && player.Model.UiInfo.WaitRebornTime <= 0)
                {
                    if (mView == null || !mView.IsOpen())
                    {
                        Active();
                    }
                }
            }
            return false;
        }

        public override void Update()
        {
        }

        /// <summary>
        /// bOnClose is ignored; the base always receives true.
        /// </summary>
        public override void ShutDown(bool bOnClose = true)
        {
            base.ShutDown(true);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// This Dispose does not call base.Dispose. It removes the timer handler and replaces mView
        /// with the result of TryDispose.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed == false)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }
            SimpleSingleton<BattleTimer>.Instance.LateTimer.RemoveUpdateHandler(OnUpdate);
            mView = mView.TryDispose();
        }
    }
}
