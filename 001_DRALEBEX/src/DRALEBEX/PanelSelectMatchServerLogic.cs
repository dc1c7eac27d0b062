/*
 * Controls the match-server selection panel. It opens the view when the open event fires,
 * refreshes the view when server data arrives, and handles the server's reply to the zone choice
 * that the view sends. InitEvent registers two panel events and one network handler, and Dispose
 * removes those same three. On a successful reply the chosen zone is saved to PlayerPrefs and to
 * the global data, and the player then goes to role creation or to the main scene.
 */
using UnityEngine;
using UnityEngine.UI;

using proto;
using System.Collections.Generic;
using UnityEngine.Events;

namespace DRALEBEX
{
	public class PanelSelectMatchServerLogic : BasePanelLogic
	{
        private bool mDisposed = false;

        public PanelSelectMatchServerLogic()
        {
        }

        public override void Active()
        {
            // Gives the shown view a back-reference to this logic so the two can reach each other.
            mView = UIPanelManager.ShowPanel("PanelSelectMatchServerView", null) as PanelSelectMatchServerView;
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("OPEN_SELECT_MATCH_SERVER_VIEW", OnOpen);
            PanelEvents.notifier.Regist("GET_MATCH_SERVERS", OnGetMatchServers);

            SimpleSingleton<BridgeZone>.Instance.Regist(131412u, new System.Action<ProtoBuf.IExtensible>(this.OnSelectMatchServerRsp));
        }

        private void OnOpen(ref EventArguments e)
        {
            Active();
        }

        void OnGetMatchServers(ref EventArguments e)
        {
            // Server data can arrive while the panel is closed; the rows are then rebuilt only
            // when the view's OnShow runs Update.
            if (mView == null || mView.IsOpen() == false)
            {
                return;
            }
            (mView as PanelSelectMatchServerView).Update();
        }
        private void OnSelectMatchServerRsp(object rsp)
        {
            SetUserZoneRsp msg = rsp as SetUserZoneRsp;
            // Replies of any other message type are ignored.
            if (msg == null) return;

            // A ret of zero is success; any other value shows the matching error text as a tip.
            if (msg.ret.ret == 0)
            {
                PlayerPrefs.SetInt(GameConfig.SelectZoneIDKey, (int)msg.zone);
                PlayerPrefs.Save();
                DataGlobal global = SimpleSingleton<DataManager>.Instance.GlobalData;
                global.CurSelectedMatchServer = global.GetServerByZoneId(msg.zone);
                var playInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
                // Without an account the player goes to role creation. With an account and the
                // view open, the view closes and the main scene loads. With an account and the
                // view closed, only the saved zone changes.
                if (!playInfo.HavaAccount())
                {
                    UIPanelManager.HideAllPanel(false);
                    PanelEvents.notifier.DispatchCmd("PANEL_CREATE_ROLE_OPEN", null);
                }
                else if (mView != null && mView.IsOpen() == true)
                {
                    UIPanelManager.HidePanelByTypeFromStack(mView);
                    SimpleSingleton<GlobalFunction>.Instance.GotoMainScene(0, true, true);
                }
            }
            else
            {
                UIPanelManager.ShowTipsWithText(msg.ret.GetErrorNoteStringById());
            }
        }

        public override void Update()
        {

        }

        public override void ShutDown(bool bOnClose = true)
        {
            base.ShutDown();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Dispose()
        {
            // Guard so that a second Dispose call does nothing.
            if (mDisposed == true)
            {
                return;
            }
            else
            {
                mDisposed = true;
            }

            mView = mView.TryDispose() as PanelSelectMatchServerView;

            PanelEvents.notifier.Remove("OPEN_SELECT_MATCH_SERVER_VIEW", OnOpen);
            PanelEvents.notifier.Remove("GET_MATCH_SERVERS", OnGetMatchServers);

            SimpleSingleton<BridgeZone>.Instance.Remove(131412u, new System.Action<ProtoBuf.IExtensible>(this.OnSelectMatchServerRsp));
        }
    }

    public class MatchServerItemDesc : MonoBehaviour
    {
        public Text ServerName;
        public Image NetIcon;
    }
}
