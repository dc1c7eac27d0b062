/*
 * Drives the role creation panel. It opens the view when the PANEL_CREATE_ROLE_OPEN event fires
 * and handles two server responses: setting the player name and querying for a duplicate name. A
 * successful name set reports the name, plus registration and first-login events, to analytics
 * SDKs. Then, unless GlobalData marks a name change, it moves on either to the forced first-guide
 * step or to the main scene. InitEvent and RemoveEvent register and remove the same three
 * listeners, and Dispose calls RemoveEvent once.
 */
using UnityEngine;
using proto;
using ProtoBuf;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class PanelCreateRoleLogic : BasePanelLogic
    {
        /// <summary>
        /// Guards Dispose so that RemoveEvent runs only on the first call.
        /// </summary>
        bool mDisposed = false;

        public PanelCreateRoleLogic()
        {


        }

        public override void Active()
        {
            mView = UIPanelManager.ShowPanel("PanelCreateRoleView", null);
            mView.mLogic = this;

        }


        public override void InitEvent()
        {

            PanelEvents.notifier.Regist("PANEL_CREATE_ROLE_OPEN", Open);

            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.SET_NAME_RSP, OnSetPlayerNameRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.QUERY_NAME_DUPLICATION_RSP, OnQueryNameRsp);

        }

        /// <summary>
        /// PanelEvents.notifier is used here without a null check, so it must still exist when this
        /// runs.
        /// </summary>
        public void RemoveEvent()
        {

            PanelEvents.notifier.Remove("PANEL_CREATE_ROLE_OPEN", Open);

            SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.SET_NAME_RSP, OnSetPlayerNameRsp);
            SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.QUERY_NAME_DUPLICATION_RSP, OnQueryNameRsp);

        }

        /// <summary>
        /// The name that is reported is read from PlayerInfo, not from the response.
        /// </summary>
        void OnSetPlayerNameRsp(IExtensible rsp)
        {
            SetNameRsp snameRsp = rsp as SetNameRsp;


            if (snameRsp.ret.ret == 0)
            {
                string myName = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerName();
                DeltaDNAWrapper.ReportUserName(myName);

                // Both AppsFlyer events share one empty dictionary, and both Facebook events share
                // another.
                Dictionary<string, string> data = new Dictionary<string, string>();
                AppsFlyerSdk.trackRichEvent("af_registration_method", data);
                AppsFlyerSdk.trackRichEvent("af_first_login", data);

                Dictionary<string, string> data1 = new Dictionary<string, string>();
                Prime31.FaceBookIAB.SendEventToFaceBook("dralebex_fb_registration_method", data1);
                Prime31.FaceBookIAB.SendEventToFaceBook("dralebex_fb_first_login", data1);

                // When IsChangeName is set, a success only sends the reports above and leaves the
                // panel as it is.
                if (!SimpleSingleton<DataManager>.Instance.GlobalData.IsChangeName)
                {
                    //只有新手引导时需要走此处
                    if (SimpleSingleton<GuideManager>.Instance.IsInFirstGuide)
                    {
                        UIPanelManager.HideAllPanel(false);
                        SimpleSingleton<GuideManager>.Instance.ForceDoNowGuide();
                    }
                    else
                    {
                        // Outside the first guide, the panel is hidden if it is open, and then the
                        // main scene is loaded.
                        if (mView != null && mView.IsOpen())
                        {
                            mView.HidePanel(true);
                        }
                        SimpleSingleton<GlobalFunction>.Instance.GotoMainScene(0, true, true);
                    }
                }
            }
            else
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(snameRsp.ret), true, false, 0);

            }
        }

        /// <summary>
        /// A message that is not a QueryNameDuplicationRsp is ignored. Success hands the response
        /// to the open view; failure shows the error note even when the panel is closed.
        /// </summary>
        void OnQueryNameRsp(IExtensible rsp)
        {
            QueryNameDuplicationRsp qRsp = rsp as QueryNameDuplicationRsp;

            if (qRsp != null)
            {
                if (qRsp.ret.ret == 0)
                {
                    PanelCreateRoleView createView = mView as PanelCreateRoleView;
                    if (createView != null && createView.IsOpen())
                    {
                        createView.GetActiveName(qRsp);

                    }

                }
                else
                {
                    UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(qRsp.ret), true, false, 0);

                }
            }

        }

        void Open(ref EventArguments e)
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
            if (mDisposed)
                return;

            mDisposed = true;

            base.Dispose();

            // Listener removal comes after base.Dispose and, because of mDisposed, happens only
            // once.
            RemoveEvent();
        }

    }
}
