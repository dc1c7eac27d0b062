/*
 * Connects chat network messages and chat UI events to the ChatModel singleton and to UI panels
 * for as long as an instance lives. The constructor registers handlers by message id on the zone
 * and match bridges, and by name on the panel notifier and the network pipe. Dispose removes that
 * same set, and does so only once. Offline messages are requested once per zone connection. The
 * first "RECEIVE_ROLE_ICON_INFO" event sends both requests and unregisters itself. A zone
 * disconnect clears the flag and registers that handler again.
 */
using DRALEBEX;
using ProtoBuf;

namespace DRALEBEX
{
    public class ChatLogic : System.IDisposable
    {
        /// <summary>
        /// Set by the first Dispose call, so later calls return without removing the handlers a
        /// second time.
        /// </summary>
        private bool mDisposed;

        /// <summary>
        /// Each id and handler pair here must have a matching Remove in Dispose, or the handler
        /// keeps being called after disposal.
        /// </summary>
        public ChatLogic()
        {
            SimpleSingleton<BridgeZone>.Instance.Regist(12293u, OnMsgBack);
            SimpleSingleton<BridgeMatch>.Instance.Regist(13000u, OnInFightMsgBack);
            SimpleSingleton<BridgeZone>.Instance.Regist(720899u, OnGetOffLineMsg);
            SimpleSingleton<BridgeZone>.Instance.Regist(720903u, OnGetZoneOffLineMsg);
            SimpleSingleton<BridgeZone>.Instance.Regist(12308u, OnPushItemMsg);
            PanelEvents.notifier.Regist("RECEIVE_ROLE_ICON_INFO", ReqGetOffLineMsg);
            E_NetMsg.sPipe.Regist("DISCONNECTED_ZONE", OnZoneConnectionStop);
            PanelEvents.notifier.Regist("PANEL_SHOW_MENU_CHAT", OnShowMenuChat);
            PanelEvents.notifier.Regist("PANEL_OPEN_MAIN_CHAT", OnOpenMainChat);
        }

        /// <summary>
        /// The main screen's chat bar shows with its bottom buttons; the main chat opens on the
        /// channel the event carries.
        /// </summary>
        void OnShowMenuChat(ref EventArguments e)
        {
            UIPanelManager.ShowPanel(UI_PANEL_NAME.MENU_CHAT);
        }

        void OnOpenMainChat(ref EventArguments e)
        {
            // The event's IntValue is converted to an int and passed to ShowPanel as its extra
            // argument.
            UIPanelManager.ShowPanel(UI_PANEL_NAME.PANEL_MAIN_CHAT, (int)(e.param as IntValue));
        }

        void OnPushItemMsg(IExtensible rsp)
        {
            var body = rsp as proto.ClientPushItemGetNotify;
            if (body != null)
            {
                // This first formatting uses an empty item name. If the item id is not in the
                // table, results stays as two null entries.
                var rspValue = System.String.Format(ExtensionMethods.GetStringById(30400), body.player_name, string.Empty);
                TBL.X_Item.Data.Values itemData;
                var itemName = string.Empty;
                char[] tag = { '|' };
                string[] results = new string[2];
                // When the item is found, its name gets the count appended. For example, a count
                // of 3 gives "<name> X3". The formatted text is then split on '|'. For example,
                // text "a|b" gives results[0] = "a" and results[1] = "b".
                if (TBL.X_Item.Data.map.TryGetValue((int)body.item.id, out itemData))
                {
                    itemName = ExtensionMethods.GetStringById(itemData.name) + " X" + body.item.count;
                    rspValue = System.String.Format(ExtensionMethods.GetStringById(30400), body.player_name, itemName);
                    results = rspValue.Split(tag);
                }
                // The two parts of the split text go to ShowWorldMessage together with the item
                // id.
                UIGlobalFunction.Instance.ShowWorldMessage(results[0], 1, 3, 5, (int)body.item.id, results[1]);
            }
        }

        void OnMsgBack(IExtensible rspt)
        {
            proto.ClientPushChat body = rspt as proto.ClientPushChat;
            // The model takes the message before "GET_CHAT_MESSAGE" is dispatched, so listeners
            // run after the model has been updated.
            SimpleSingleton<ChatModel>.Instance.GetNewMsg(body);

            PanelEvents.notifier.DispatchCmd("GET_CHAT_MESSAGE", body);
        }

        void OnInFightMsgBack(IExtensible rspt)
        {
            proto.GameNotifyChat body = rspt as proto.GameNotifyChat;
            SimpleSingleton<ChatModel>.Instance.GetInFightMsgBack(body);
        }

        /// <summary>
        /// 请求好友离线消息
        /// </summary>
        public void ReqGetOffLineMsg(ref EventArguments e)
        {
            // The flag makes this method run at most once until OnZoneConnectionStop clears it.
            if (SimpleSingleton<ChatModel>.Instance.IsGettedOffelineMsg)
            {
                return;
            }
            SimpleSingleton<ChatModel>.Instance.IsGettedOffelineMsg = true;
            // Unregistering stops later icon-info events from sending the requests again.
            // OnZoneConnectionStop registers the handler again.
            PanelEvents.notifier.Remove("RECEIVE_ROLE_ICON_INFO", ReqGetOffLineMsg);
            var req = new proto.ChatGetOfflineMsgReq();
            // Two requests go out here. Their replies arrive through the 720899 and 720903
            // handlers that the constructor registered.
            SimpleSingleton<NetworkManager>.Instance.SendCmd(720898u, req);

            var req2 = new proto.ChatGetTypeAllMsgReq();
            SimpleSingleton<NetworkManager>.Instance.SendCmd(720902u, req2);
        }

        void OnZoneConnectionStop(ref PipeMsg msg)
        {
            // Clearing the flag and registering again makes the next connection's first icon-info
            // event fetch offline messages anew.
            SimpleSingleton<ChatModel>.Instance.IsGettedOffelineMsg = false;
            PanelEvents.notifier.Regist("RECEIVE_ROLE_ICON_INFO", ReqGetOffLineMsg);
        }

        void OnGetOffLineMsg(IExtensible rspt)
        {
            var body = rspt as proto.ChatGetOfflineMsgRsp;
            SimpleSingleton<ChatModel>.Instance.OnGetFriendsOfflineMsg(body.chat_info);
        }

        void OnGetZoneOffLineMsg(IExtensible rspt)
        {
            var body = rspt as proto.ChatGetTypeAllMsgRsp;
            if (body != null)
            {
                // Only a return code of 0 passes the message list to the model. Any other code
                // drops the reply.
                if (body.ret.ret == 0)
                {
                    SimpleSingleton<ChatModel>.Instance.OnGetZoneOfflineMsg(body.msg_list);
                }
            }
        }

        public void Dispose()
        {
            // The first call marks the instance disposed and continues to the removals below.
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }
            SimpleSingleton<BridgeZone>.Instance.Remove(12293u, OnMsgBack);
            SimpleSingleton<BridgeMatch>.Instance.Remove(13000u, OnInFightMsgBack);
            SimpleSingleton<BridgeZone>.Instance.Remove(720899u, OnGetOffLineMsg);
            SimpleSingleton<BridgeZone>.Instance.Remove(720903u, OnGetZoneOffLineMsg);
            SimpleSingleton<BridgeZone>.Instance.Remove(12308u, OnPushItemMsg);
            PanelEvents.notifier.Remove("RECEIVE_ROLE_ICON_INFO", ReqGetOffLineMsg);
            E_NetMsg.sPipe.Remove("DISCONNECTED_ZONE", OnZoneConnectionStop);
            PanelEvents.notifier.Remove("PANEL_SHOW_MENU_CHAT", OnShowMenuChat);
            PanelEvents.notifier.Remove("PANEL_OPEN_MAIN_CHAT", OnOpenMainChat);
        }
    }
}
