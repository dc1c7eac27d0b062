/*
 * Opens the head-changing panel when the PANEL_OPEN_CHANGEHEAD event fires, and passes two server
 * responses on to that panel. A successful touch response calls the view's OnTouchSuccess, and a
 * successful set-image response calls OnChangeHeadSuccess. Both are passed on only while mView is
 * a PanelPlayerHeadView that is open, so responses that arrive while the panel is closed are
 * dropped. The three handlers registered in InitEvent are removed by RemoveEvent, which Dispose
 * runs only once.
 */
using System;
using System.Collections.Generic;
using DRALEBEX;
using ProtoBuf;
using proto;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DRALEBEX
{
    public class PanelPlayerHeadLogic : BasePanelLogic
    {
        #region init
        #region BasePanel
        public override void Active()
        {
            mView = UIPanelManager.ShowPanelByCanvas2(UI_PANEL_NAME.PANEL_CHANGEHEAD, null);
        }

        public override void InitEvent()
        {
            // Each registration here has a matching Remove in RemoveEvent; a handler missing from
            // either side would stay attached after Dispose.
            PanelEvents.notifier.Regist("PANEL_OPEN_CHANGEHEAD", OnOpen);
            SimpleSingleton<BridgeZone>.Instance.Regist((int) E_NetZoneCmd.MAIN_TOUCH_RSP, OnTouchRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist((int) E_NetZoneCmd.SET_IMAGE_RSP, OnChangeHead);
        }

        public void RemoveEvent()
        {
            PanelEvents.notifier.Remove("PANEL_OPEN_CHANGEHEAD", OnOpen);
            SimpleSingleton<BridgeZone>.Instance.Remove((int) E_NetZoneCmd.MAIN_TOUCH_RSP, OnTouchRsp);
            SimpleSingleton<BridgeZone>.Instance.Remove((int)E_NetZoneCmd.SET_IMAGE_RSP, OnChangeHead);
        }


        #endregion
        #endregion
        #region method called by owner

        #region IDispose

        /// <summary>
        /// Set by the first Dispose call so that later calls return early and do not remove the
        /// handlers a second time.
        /// </summary>
        private bool mDisposed = false;

        public override void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;

            base.Dispose();

            RemoveEvent();
            
        }
        #endregion
        #endregion

        #region update
        public override void Update()
        {
            base.Update();
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        #endregion
        #region private function

        private void OnOpen(ref EventArguments e)
        {
            Active();
        }

        private void OnTouchRsp(ProtoBuf.IExtensible e)//触摸回调
        {
            TouchRsp msg = e as TouchRsp;
            // A ret of 0 is treated as success; any other value does nothing.
            if (msg.ret.ret == 0)
            {
                var view = mView as PanelPlayerHeadView;
                if (view != null && view.IsOpen())
                {
                    view.OnTouchSuccess();
                }
            }
        }

        private void OnChangeHead(ProtoBuf.IExtensible e)
        {
           SetImageRsp msg = e as SetImageRsp;
            // The msg null check comes before reading ret, so a response of another type is
            // ignored.
            if (msg != null && msg.ret.ret == 0)//更换头像
            {
                var view = mView as PanelPlayerHeadView;
                if (view != null && view.IsOpen())
                {
                    view.OnChangeHeadSuccess();
                }
            }
        }
        #endregion

    }

}
