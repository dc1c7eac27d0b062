/*
 * Controls the mystery box panel: Active shows the view on the mystery canvas and links it back to
 * this logic, and InitEvent subscribes once to the open event and the server's lucky-draw
 * response. A successful response is handed to the view, and Dispose runs once and unsubscribes
 * what InitEvent added.
 */
using proto;
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class PanelMysterBoxLogic : BasePanelLogic
    {

        public PanelMysterBoxLogic()
        {

        }

        public override void Active()
        {
            mView = UIPanelManager.ShowPanelByMysterCanvas("PanelMysterBoxView") as BasePanelAdapter;
            mView.mLogic = this;
        }


        /// <summary>
        /// Guards both InitEvent and RemoveEvents, so handlers are registered at most once and
        /// removed only while registered.
        /// </summary>
        bool mAddEvents = false;
        public override void InitEvent()
        {
            if (mAddEvents == false)
            {
                mAddEvents = true;
            }
            else
            {
                return;
            }

            PanelEvents.notifier.Regist("PANEL_MYSTER_BOX_OPEN", OnOpen);
            SimpleSingleton<BridgeZone>.Instance.Regist((uint)proto.CMD.MainSvrCmd.MYSTERYBOX_LUCKY_DRAW_RSP, OnBoxDrawRsp);
        }
        void OnBoxDrawRsp(IExtensible rsp)
        {
            MysteryBoxLuckyDrawRsp drawRsp = rsp as MysteryBoxLuckyDrawRsp;
            // Only a zero return code is forwarded; other results, and a view that is not a
            // PanelMysterBoxView, are ignored.
            if (drawRsp.ret.ret == 0)
            {
                PanelMysterBoxView mysterBoxView = mView as PanelMysterBoxView;
                if (mysterBoxView != null)
                {
                    mysterBoxView.OnDrawSuccuss(drawRsp.id_list, drawRsp.id_real_list, drawRsp.is_special, drawRsp.mystery_box_conf_ids);
                }
            }
        }
        //打开面板
        void OnOpen(ref EventArguments e)
        {
            // Every open event calls Active, showing the panel and relinking the view again.
            Active();
        }
        public override void OnDestroy()
        {
            base.OnDestroy();

        }
        void RemoveEvents()
        {
            if (mAddEvents == true)
            {
                mAddEvents = false;
            }
            else
            {
                return;
            }

            PanelEvents.notifier.Remove("PANEL_MYSTER_BOX_OPEN", OnOpen);
            SimpleSingleton<BridgeZone>.Instance.Remove((uint)proto.CMD.MainSvrCmd.MYSTERYBOX_LUCKY_DRAW_RSP, OnBoxDrawRsp);
        }


        bool mDisposed = false;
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
            // Base cleanup runs before the subscriptions are removed.
            base.Dispose();
            RemoveEvents();
        }
    }
}
