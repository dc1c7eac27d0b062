/*
 * Drives the mode select screen. Active sets the user state to the main panel action and shows the
 * view. InitEvent registers the open, match response and player info handlers once, tracked by
 * mAddedEvents. RemoveEvents, called from Dispose, removes exactly those handlers. A successful
 * match response that is not a cancellation hides the open view.
 */
using System.Collections.Generic;
using proto;


namespace DRALEBEX
{
    /// <summary>
    /// 模式选择界面
    /// </summary>
    public class PanelModeSelectLogic : BasePanelLogic
    {
        /// <summary>
        /// True while the InitEvent handlers are registered. It stops duplicate registration and
        /// makes RemoveEvents do nothing when no handlers were added.
        /// </summary>
        private bool mAddedEvents = false;
        private bool mDisposed = false;
        public PanelModeSelectLogic()
        {
        }

        public override void Active()
        {
            // The user state becomes E_USER_ACTION_MAIN_PANEL every time this view is shown.
            // PanelReadyToEnterGameLogic.Active returns early while this state holds.
            SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);
            mView = UIPanelManager.ShowPanel("PanelModeSelectView", null);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            if (!mAddedEvents)
            {
                PanelEvents.notifier.Regist("PANEL_OPEN_MODEL_MATCH", OnOpen);
                SimpleSingleton<BridgeZone>.Instance.Regist(131329u, OnMatchRsp);
                PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
                mAddedEvents = true;
            }
        }

        private void OnUpdatePlayerInfo(ref EventArguments e)
        {
            if (mView != null && mView.IsOpen())
            {
                (mView as PanelModeSelectView).UpdateEntrance();
            }
        }

        private void RemoveEvents()
        {
            if (mAddedEvents)
            {
                PanelEvents.notifier.Remove("PANEL_OPEN_MODEL_MATCH", OnOpen);
                SimpleSingleton<BridgeZone>.Instance.Remove(131329u, OnMatchRsp);
                PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
                mAddedEvents = false;
            }
        }

        private void OnMatchRsp(ProtoBuf.IExtensible rsp)
        {
            GameMatchRsp GMRsp = rsp as GameMatchRsp;
            // The view is hidden only when ret is 0 and is_cancel is 0. Any other result leaves
            // the screen as it is.
            if (GMRsp.ret.ret == 0 && GMRsp.is_cancel == 0)
            {
                if (mView != null && mView.IsOpen())
                {
                    mView.HidePanel(true);
                }
            }
        }



        private void OnOpen(ref EventArguments e)
        {
            Active();
        }

        public override void Update()
        {
          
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
            // Handlers are unregistered after base.Dispose. The mDisposed flag keeps this from
            // happening a second time.
            RemoveEvents();
        }
    }
}
