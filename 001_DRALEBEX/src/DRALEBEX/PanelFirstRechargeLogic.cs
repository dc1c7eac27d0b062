/*
 * Drives the first-recharge panel. The PANEL_FIRST_RECHARGE_OPEN event shows the view, and the
 * close event tears it down. The handler for message id 131169 either shows an error tip or passes
 * the rewarded item id to the view's HeroShow. InitEvent registers the three handlers and
 * RemoveEvent, reached through Dispose, removes the same three.
 */
using System.Collections.Generic;
using proto;
using ProtoBuf;

#region

using UnityEngine;

#endregion

namespace DRALEBEX
{
    public class PanelFirstRechargeLogic : BasePanelLogic
    {
        public override void Active()
        {
            // The view is opened through the canvas-2 panel path and linked back to this logic so
            // it can reach its owner.
            mView = UIPanelManager.ShowPanelByCanvas2("PanelFirstRechargeView", null);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            // RemoveEvent removes this exact id and handler pair; keep the two in step when
            // changing either.
            SimpleSingleton<BridgeZone>.Instance.Regist(131169u, OnReceiveRsp);

            PanelEvents.notifier.Regist("PANEL_FIRST_RECHARGE_OPEN", OnOpen);
            PanelEvents.notifier.Regist("PANEL_FIRST_RECHARGE_CLOSE", OnClose);
        }

        public void RemoveEvent()
        {
            SimpleSingleton<BridgeZone>.Instance.Remove(131169u, OnReceiveRsp);

            PanelEvents.notifier.Remove("PANEL_FIRST_RECHARGE_OPEN", OnOpen);
            PanelEvents.notifier.Remove("PANEL_FIRST_RECHARGE_CLOSE", OnClose);
        }

        void OnReceiveRsp(IExtensible rspt)
        {
            PayRedeemFirstPayRewardRsp rsp = rspt as PayRedeemFirstPayRewardRsp;
            // A nonzero ret code is turned into an error tip and the view is left untouched.
            if (rsp.ret.ret != 0)
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(rsp.ret));
                return;
            }

            (mView as PanelFirstRechargeView).HeroShow(rsp.reward_item_id);
        }

        private bool mIsDisposed = false;

        public override void Update()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        void OnOpen(ref EventArguments e)
        {
            this.Active();
        }

        void OnClose(ref EventArguments e)
        {
            Debug.LogWarning("隐藏首充面板");
            // Closing calls OnDestroy, not Dispose, so the event registrations stay and a later
            // open event can show the panel again.
            this.OnDestroy();
        }

        public override void Dispose()
        {
            // The guard makes Dispose run once, so the handlers are removed a single time.
            if (mIsDisposed) { return; }
            mIsDisposed = true;

            base.Dispose();
            RemoveEvent();
        }
    }
}
