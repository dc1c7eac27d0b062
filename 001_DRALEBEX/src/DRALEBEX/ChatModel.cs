using System.Collections.Generic;
using proto;
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// The chat state of the session: friends' conversations (by friend uid, with unread counts),
    /// the other channels' messages, the group's unread count, the player's quick-message slots
    /// for battle (kept in PlayerPrefs), and the sending of chat in the lobby, the battle and the
    /// hero selection.
    /// </summary>
    public class ChatModel : SimpleSingleton<ChatModel>
    {
        /// <summary>
        /// One line said in a match: sPlayerId is the sender's match record id, heroId its hero;
        /// mPos_x, mPos_y a map point it marks (0, 0 when none).
        /// </summary>
        public class InFightPlayerTalkInfo
        {
            public int sPlayerId;
            public int heroId;
            public string msg;
            public float mPos_x;
            public float mPos_y;
        }

        /// <summary>
        /// Number of quick-message slots the battle chat offers.
        /// </summary>
        private const int FIGHT_MSG_SLOT_COUNT = 8;
        private const string FIGHT_MSG_KEY = "FightQuickNews_";
        private const int NEWS_SCENE_FIGHT = 1;
        private const int NEWS_SCENE_HERO_SELECT = 2;

        /// <summary>
        /// Set once the offline messages have been asked for on this zone connection.
        /// </summary>
        public bool IsGettedOffelineMsg;

        private readonly Dictionary<ulong, List<ClientPushChat>> mFriendChats = new Dictionary<ulong, List<ClientPushChat>>();
        private readonly List<ClientPushChat> mAllFriendChats = new List<ClientPushChat>();
        private readonly Dictionary<ulong, PbRoleIconInfo> mFriendInfos = new Dictionary<ulong, PbRoleIconInfo>();
        private readonly List<ulong> mFriendOrder = new List<ulong>();
        private readonly Dictionary<ulong, uint> mUnReadFriend = new Dictionary<ulong, uint>();
        private readonly List<ClientPushChat> mSystemChats = new List<ClientPushChat>();
        private uint mUnReadGroup;

        #region lobby chat
        /// <summary>
        /// Files a message from the zone: a friend's goes under the other side's uid (the sender,
        /// or the receiver when the player sent it) and counts as unread unless the player sent
        /// it; every other channel goes to the common list, and group messages count as unread.
        /// </summary>
        public void GetNewMsg(ClientPushChat body)
        {
            if (body == null)
            {
                return;
            }
            ulong meId = DataManager.Instance.PlayerInfo.GetMyUID();
            bool fromMe = body.sender != null && body.sender.uid == meId;
            if (body.chat_type == (uint)EChatType.E_CHAT_TYPE_FRIEND)
            {
                ulong uid = body.dist_uid_list.Count > 0 ? body.dist_uid_list[0] : 0;
                if (uid == meId && body.sender != null)
                {
                    uid = body.sender.uid;
                }
                List<ClientPushChat> chats;
                if (!mFriendChats.TryGetValue(uid, out chats))
                {
                    chats = new List<ClientPushChat>();
                    mFriendChats.Add(uid, chats);
                }
                chats.Add(body);
                mAllFriendChats.Add(body);
                if (!fromMe && body.sender != null)
                {
                    mFriendInfos[uid] = body.sender;
                }
                mFriendOrder.Remove(uid);
                mFriendOrder.Insert(0, uid);
                if (!fromMe)
                {
                    uint count;
                    mUnReadFriend.TryGetValue(uid, out count);
                    mUnReadFriend[uid] = count + 1;
                    UpdateMenuChatUnReadFriendMsgCount();
                }
            }
            else
            {
                mSystemChats.Add(body);
                if (body.chat_type == (uint)EChatType.E_CHAT_TYPE_GROUP && !fromMe)
                {
                    mUnReadGroup++;
                }
            }
        }

        public void OnGetFriendsOfflineMsg(PbChatInfo info)
        {
            if (info == null)
            {
                return;
            }
            for (int i = 0, count = info.chat_list.Count; i < count; i++)
            {
                GetNewMsg(info.chat_list[i]);
            }
        }

        public void OnGetZoneOfflineMsg(List<PbChatMsg> msgList)
        {
            if (msgList == null)
            {
                return;
            }
            for (int i = 0, count = msgList.Count; i < count; i++)
            {
                PbChatMsg msg = msgList[i];
                ClientPushChat chat = new ClientPushChat();
                chat.chat_type = msg.chat_type;
                chat.msg = msg.msg;
                chat.sender = msg.sender;
                chat.dist_uid_list.AddRange(msg.dist_uid_list);
                GetNewMsg(chat);
            }
        }

        /// <summary>
        /// Friends: one friend's count, or all friends' together for uid 0. Group: the group's
        /// count. Other channels keep no count.
        /// </summary>
        public uint GetUnReadMsgCnt(EChatType type, ulong uid)
        {
            if (type == EChatType.E_CHAT_TYPE_FRIEND)
            {
                if (uid == 0)
                {
                    uint total = 0;
                    foreach (var pair in mUnReadFriend)
                    {
                        total += pair.Value;
                    }
                    return total;
                }
                uint count;
                mUnReadFriend.TryGetValue(uid, out count);
                return count;
            }
            if (type == EChatType.E_CHAT_TYPE_GROUP)
            {
                return mUnReadGroup;
            }
            return 0;
        }

        public void ClearUnReadMsgCnt(EChatType type, ulong uid)
        {
            if (type == EChatType.E_CHAT_TYPE_FRIEND)
            {
                if (uid == 0)
                {
                    mUnReadFriend.Clear();
                }
                else
                {
                    mUnReadFriend.Remove(uid);
                }
                UpdateMenuChatUnReadFriendMsgCount();
            }
            else if (type == EChatType.E_CHAT_TYPE_GROUP)
            {
                mUnReadGroup = 0;
            }
        }

        /// <summary>
        /// One friend's conversation, or every friend message in arrival order for uid 0; empty
        /// when there is none.
        /// </summary>
        public List<ClientPushChat> GetFriendsChatInfos(ulong uid)
        {
            if (uid == 0)
            {
                return mAllFriendChats;
            }
            List<ClientPushChat> chats;
            if (!mFriendChats.TryGetValue(uid, out chats))
            {
                chats = new List<ClientPushChat>();
            }
            return chats;
        }

        /// <summary>
        /// The friends that have written, the latest conversation first.
        /// </summary>
        public List<PbRoleIconInfo> GetFriendInfos()
        {
            List<PbRoleIconInfo> infos = new List<PbRoleIconInfo>(mFriendOrder.Count);
            for (int i = 0, count = mFriendOrder.Count; i < count; i++)
            {
                PbRoleIconInfo info;
                if (mFriendInfos.TryGetValue(mFriendOrder[i], out info))
                {
                    infos.Add(info);
                }
            }
            return infos;
        }

        public PbRoleIconInfo GetFriendInfoByUid(ulong uid)
        {
            PbRoleIconInfo info;
            mFriendInfos.TryGetValue(uid, out info);
            return info;
        }

        /// <summary>
        /// Drops a friend's conversation, its place in the list and its unread count.
        /// </summary>
        public void ClearMsgByUID(ulong uid)
        {
            List<ClientPushChat> chats;
            if (mFriendChats.TryGetValue(uid, out chats))
            {
                for (int i = 0, count = chats.Count; i < count; i++)
                {
                    mAllFriendChats.Remove(chats[i]);
                }
                mFriendChats.Remove(uid);
            }
            mFriendInfos.Remove(uid);
            mFriendOrder.Remove(uid);
            mUnReadFriend.Remove(uid);
            UpdateMenuChatUnReadFriendMsgCount();
        }

        public List<ClientPushChat> GetListSystemChatInfo()
        {
            return mSystemChats;
        }

        /// <summary>
        /// Tells the main screen to redraw its chat red point.
        /// </summary>
        public void UpdateMenuChatUnReadFriendMsgCount()
        {
            PanelEvents.notifier.DispatchCmd(PanelEvents.SHOW_CHAT_RED_POINTER, null);
        }

        /// <summary>
        /// Asks the zone for fresh icon info (online state among it) of the friends in the chat
        /// list; the answer comes back as RECEIVE_ROLE_ICON_INFO.
        /// </summary>
        public void UpdateOnlineInfo()
        {
            if (mFriendOrder.Count == 0)
            {
                return;
            }
            InfoRoleIconInfoMGetReq req = new InfoRoleIconInfoMGetReq();
            req.is_account_friend = true;
            req.uid_list.AddRange(mFriendOrder);
            SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ, req);
        }

        public void ReqSendMsg(string txt, uint chatType, List<ulong> distUids)
        {
            ChatReq req = new ChatReq();
            req.chat_type = chatType;
            req.msg = txt;
            if (distUids != null)
            {
                req.dist_uid_list.AddRange(distUids);
            }
            SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.CHAT_REQ, req);
        }
        #endregion

        #region match chat
        /// <summary>
        /// Sends a line in battle: a quick message by its X_News id, or typed text; isAll reaches
        /// the other team too; posX, posZ mark a map point (0, 0 for none).
        /// </summary>
        public void ReqSendMsgInFight(uint chatType, uint msgId, string txt, bool isAll, float posX = 0f, float posZ = 0f)
        {
            GameChat req = new GameChat();
            req.chat_type = chatType;
            req.msg_id = msgId;
            req.msg = txt ?? string.Empty;
            req.is_all = isAll;
            req.pos_x = posX;
            req.pos_y = posZ;
            SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd((ushort)E_NetMatchCmd.GAME_CHAT, req);
        }

        public void ReqSendMsgInHeroSelect(uint chatType, string txt)
        {
            ReqSendMsgInFight(chatType, 0, txt, false);
        }

        /// <summary>
        /// A line from the match: hero selection shows it on the selection screen; in battle it
        /// shows over the sender's head and mid-screen, and a quick message also lights the
        /// sender (or its marked point) on the maps.
        /// </summary>
        public void GetInFightMsgBack(GameNotifyChat body)
        {
            if (body == null)
            {
                return;
            }
            InFightPlayerTalkInfo info = new InFightPlayerTalkInfo();
            info.sPlayerId = body.sender_id;
            info.heroId = body.hero_id;
            info.mPos_x = body.pos_x;
            info.mPos_y = body.pos_y;
            info.msg = body.msg;
            X_News.Data.Values news;
            if (string.IsNullOrEmpty(info.msg) && X_News.Data.map.TryGetValue((int)body.msg_id, out news))
            {
                info.msg = news.desciption.GetStringById();
            }

            if (body.chat_type == (uint)EChatType.E_CHAT_TYPE_HERO_SELECT_MSG)
            {
                PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_SELECT_HERO_SHOW_CHAT_MSG, info);
                return;
            }
            PanelEvents.notifier.DispatchCmd(PanelEvents.SHOW_PLAYER_TALK_IN_FIGHT_ON_HEAD, info);
            PanelEvents.notifier.DispatchCmd(PanelEvents.SHOW_PLAYER_TALK_IN_FIGHT_ON_MID, info);
            if (body.chat_type == (uint)EChatType.E_CHAT_TYPE_GAME_FAST)
            {
                PanelEvents.notifier.DispatchCmd("SHOW_MSG_NOTIFY_IN_MINI_MAP", info);
            }
        }

        public void RemovePanelChatInFight()
        {
            UIPanelManager.HidePanelByName(UI_PANEL_NAME.PANEL_CHAT_IN_FIGHT);
        }
        #endregion

        #region quick messages
        public List<X_News.Data.Values> GetDefaultFightQuickNews()
        {
            return GetNews(NEWS_SCENE_FIGHT, true);
        }

        public List<X_News.Data.Values> GetDefaultHeroSelectFastMsg()
        {
            return GetNews(NEWS_SCENE_HERO_SELECT, false);
        }

        private static List<X_News.Data.Values> GetNews(int scene, bool onlyInitial)
        {
            List<X_News.Data.Values> list = new List<X_News.Data.Values>();
            for (int i = 0, count = X_News.Data.list.Count; i < count; i++)
            {
                X_News.Data.Values news = X_News.Data.list[i];
                if (news.scene == scene && (!onlyInitial || news.initValue == 1))
                {
                    list.Add(news);
                }
            }
            return list;
        }

        /// <summary>
        /// True while the player has put no quick message in any slot.
        /// </summary>
        public bool IsNothingFightMsgInLocal()
        {
            for (int i = 0; i < FIGHT_MSG_SLOT_COUNT; i++)
            {
                if (PlayerPrefs.GetInt(FIGHT_MSG_KEY + i, 0) != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The quick message in a slot, or null for an empty slot or an id the table lacks.
        /// </summary>
        public X_News.Data.Values GetFightMsgByIndex(int index)
        {
            int id = PlayerPrefs.GetInt(FIGHT_MSG_KEY + index, 0);
            X_News.Data.Values news;
            if (id != 0 && X_News.Data.map.TryGetValue(id, out news))
            {
                return news;
            }
            return null;
        }

        /// <summary>
        /// Puts a quick message id in a slot; 0 empties it.
        /// </summary>
        public void SetFightMsgByIndex(int index, int newsId)
        {
            PlayerPrefs.SetInt(FIGHT_MSG_KEY + index, newsId);
            PlayerPrefs.Save();
        }
        #endregion
    }
}
