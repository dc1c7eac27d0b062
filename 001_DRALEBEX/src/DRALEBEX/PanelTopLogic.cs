/*
 * Manages the top bar panel. "PANEL_TOP_OPEN" shows PanelTopView with the last OpenTopViewParam,
 * and "REFRESH_PANEL_TOP_OPEN" pushes new data into the existing view. Player-info updates redraw
 * the view, and a successful MAIN_TOUCH_RSP shows the player-info red point. InitEvent and
 * RemoveEvents share mAddedEvents, so each subscription is made and taken back at most once, and
 * Dispose calls RemoveEvents.
 */
using UnityEngine;
using System.Collections.Generic;
using proto;
using ProtoBuf;

namespace DRALEBEX
{
    /// <summary>
    /// PanelTopLogic 逻辑控制器
    /// </summary>
    public class PanelTopLogic : BasePanelLogic
    {
        private int titleNameId;

        /// <summary>
        /// Kept between opens: Open replaces it only when the event carries a param, so an open
        /// without one shows the previous data.
        /// </summary>
        OpenTopViewParam mParam;

        /// <summary>
        /// Guards against double registration if InitEvent runs again, and makes RemoveEvents a
        /// no-op when nothing was added.
        /// </summary>
        private bool mAddedEvents = false;
        private bool mDisposed = false;

        #region Event Methods

        public override void Active()
        {
            object[] param = new object[] { mParam };
            mView = UIPanelManager.ShowPanel("PanelTopView", param);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            if (!mAddedEvents)
            {
                mAddedEvents = true;
                PanelEvents.notifier.Regist("PANEL_TOP_OPEN", Open);
                SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.MAIN_TOUCH_RSP, OnTouchRsp);
                PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
                PanelEvents.notifier.Regist("REFRESH_PANEL_TOP_OPEN", RefreshTopView);
            }
        }

        private void RemoveEvents()
        {
            if (mAddedEvents)
            {
                mAddedEvents = false;
                PanelEvents.notifier.Remove("PANEL_TOP_OPEN", Open);
                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.MAIN_TOUCH_RSP, OnTouchRsp);
                PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
                PanelEvents.notifier.Remove("REFRESH_PANEL_TOP_OPEN", RefreshTopView);
            }
        }

        public void RefreshTopView(ref EventArguments e)
        {
            // Updates the shown view in place without calling ShowPanel; a param that is not an
            // OpenTopViewParam reaches SetViewData as null.
            if (mView != null && e.param != null)
            {
                OpenTopViewParam param = e.param as OpenTopViewParam;
                PanelTopView view = mView as PanelTopView;
                view.SetViewData(param);
            }
        }

        private void Open(ref EventArguments e)
        {
            if (e.param != null)
            {
                mParam = e.param as OpenTopViewParam;
            }
            Active();
        }

        private void OnTouchRsp(IExtensible e)
        {
            TouchRsp rsp = e as TouchRsp;
            // Only a zero result code updates the red point, and only while the view is open.
            if (rsp.ret.ret == 0)
            {
                PanelTopView view = mView as PanelTopView;
                if (view != null && view.IsOpen())
                {
                    view.SetPlayerInfoRedPoint();
                }

            }
        }

        /// <summary>
        /// 更新玩家信息界面
        /// </summary>
        private void OnUpdatePlayerInfo(ref EventArguments e)
        {
            if (mView != null && mView.IsOpen())
            {
                PanelTopView view = mView as PanelTopView;
                view.UpdatePlayerInfoView();
            }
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

        /// <summary>
        /// Runs once. Events are removed after base.Dispose, and the kept param is then released
        /// through DisposeExt.TryDispose.
        /// </summary>
        public override void Dispose()
        {
            if (this.mDisposed)
            {
                return;
            }
            this.mDisposed = true;
            base.Dispose();
            this.RemoveEvents();


            this.mParam = DisposeExt.TryDispose(this.mParam);
        }
        #endregion Dispose
    }
}
