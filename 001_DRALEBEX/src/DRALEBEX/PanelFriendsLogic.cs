/*
 * Keeps the player's friend data in DataPlayerInfo in step with the server and shows the
 * friend-related tips. InitEvent binds handlers to numeric message ids and the panel-open event,
 * and Dispose unbinds them through RemoveEvnets. A server push about social changes, accepted only
 * when its header uid matches the player's own, marks the data as changed and requests the social
 * info again. The social-info reply is first compared against the cached friends to detect added
 * or lost friends, then stored, and then triggers icon-detail requests. The icon reply fills the
 * detail caches, shows any pending new-friend tip, dispatches RECEIVE_ROLE_ICON_INFO and refreshes
 * the open view. Add and confirm replies also refetch the social info.
 */
using System.Collections.Generic;
using UnityEngine;
using DRALEBEX;
using proto;
using ProtoBuf;

namespace DRALEBEX 
{
    public class PanelFriendsLogic : BasePanelLogic
    {
        /// <summary>
        /// Set by CheckNewFriendUid and cleared by PopAddNewFriendNote once icon details arrive,
        /// because the friend's name is only known after that.
        /// </summary>
        private ulong mCurNewFriendUid;
        /// <summary>
        /// Holds the PlayerInfo that existed when this object was constructed and is never re-read.
        /// Some handlers below fetch DataManager.Instance.PlayerInfo afresh instead.
        /// </summary>
        private DataPlayerInfo playerInfo = DataManager.Instance.PlayerInfo;
        /// <summary>
        /// Set only by the server push in ReExtractSocailInfo. Refetches caused by this client's
        /// own add or confirm replies therefore skip the friend-change comparison.
        /// </summary>
        private bool isSocailInfoChanged = false;
        private bool mIsDisposed;
        public PanelFriendsLogic() 
        { 

        }

        /// <summary>
        /// Opens the friends view and links it back to this logic, so its methods can reach mView.
        /// </summary>
        public override void Active()
        {
            mView = UIPanelManager.ShowPanel("PanelFriendsView", null);
            mView.mLogic = this;
        }

        /// <summary>
        /// Every id and handler pair here must be removed with the same pair in RemoveEvnets,
        /// otherwise the handler stays registered after Dispose.
        /// </summary>
        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_FRIENDS_OPEN", Open);
            BridgeZone.Instance.Regist(786435u, OnAddFriendRsp);
            BridgeZone.Instance.Regist(786437u, OnAddFriendSuc);
            BridgeZone.Instance.Regist(786441u, OnFindPlayer);
            BridgeZone.Instance.Regist(655361u, OnReceiveIconInfo);
            BridgeZone.Instance.Regist(786433u, OnReceiveSocialInfo);
            BridgeZone.Instance.Regist(12294u, ReExtractSocailInfo);
			BridgeZone.Instance.Regist(12300u, OnPushClientRejectFriends);
        }

        void RemoveEvnets()
        {
			PanelEvents.notifier.Remove("PANEL_FRIENDS_OPEN", Open);
			BridgeZone.Instance.Remove(786435u, OnAddFriendRsp);
			BridgeZone.Instance.Remove(786437u, OnAddFriendSuc);
			BridgeZone.Instance.Remove(786441u, OnFindPlayer);
			BridgeZone.Instance.Remove(655361u, OnReceiveIconInfo);
			BridgeZone.Instance.Remove(786433u, OnReceiveSocialInfo);
			BridgeZone.Instance.Remove(12294u, ReExtractSocailInfo);
			BridgeZone.Instance.Remove(12300u, OnPushClientRejectFriends);
        }

		/// <summary>
		/// Ignores the push when the network manager or player info is absent, or when the header
		/// uid is not the player's own. It shows the rejection tip, formatted with the sender's
		/// name, only outside battle scenes and when that name is non-empty.
		/// </summary>
		void OnPushClientRejectFriends(IExtensible Rsp)
		{
			if (!SimpleSingleton<NetworkManager>.HasInstance())
			{
				return;
			}

			ulong fuid = (ulong) SimpleSingleton<NetworkManager>.Instance.GetDecoder().RecvHead.uid;
			if (SimpleSingleton<DataManager>.Instance.PlayerInfo == null)
			{
				return;
			}
			
			ulong uid = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMyUID();
			if (fuid != uid)
			{
				return;
			}
			
			proto.ClientPushFriendRejectNotify notify = Rsp as proto.ClientPushFriendRejectNotify;
			
			if (notify.from_name != string.Empty && !SimpleSingleton<GlobalFunction>.Instance.IsInBattleScene())
			{
				string stringName = ExtensionMethods.GetStringById(405);
				UIPanelManager.ShowTipsWithText(string.Format(stringName,notify.from_name));
			}
		}

        /// <summary>
        /// A zero ret means success. In that case is_del_friend separates a removal, which shows a
        /// tip, clears unread friend chat, refreshes red pointers and refetches social info, from
        /// an add request, which only shows a tip.
        /// </summary>
        void OnAddFriendRsp(IExtensible Rsp)
        {
            AddFriendRsp rsp = Rsp as AddFriendRsp;
            if (rsp.ret.ret == 0)
            {
                if (rsp.is_del_friend)
                {
                    UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(377));
                    ChatModel.Instance.ClearUnReadMsgCnt(EChatType.E_CHAT_TYPE_FRIEND, rsp.friend_uid);
                    PanelEvents.notifier.DispatchCmd("SHOW_RED_POINTER", null);
                    ReacquireSocailInfo();
                }
                else
                    UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(376));
            }
            else
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetErrorNoteStringById(rsp.ret));
        }

        /// <summary>
        /// Both a rejection and an acceptance refetch social info, but only an acceptance shows a
        /// tip.
        /// </summary>
        void OnAddFriendSuc(IExtensible Rsp)
        {
            ConfirmFriendRsp rsp = Rsp as ConfirmFriendRsp;
            if (rsp.ret.ret == 0)
            {
                if (rsp.is_reject)
                {
                    ReacquireSocailInfo();
                }
                else
                {
                    UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(395));
                    ReacquireSocailInfo();
                }
            }
            else
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetErrorNoteStringById(rsp.ret));
        }

        /// <summary>
        /// The view receives the result even when the list is empty, right after the no-result tip.
        /// </summary>
        void OnFindPlayer(IExtensible Rsp)
        {
            SearchRoleRsp rsp = Rsp as SearchRoleRsp;
            if (rsp.ret.ret == 0)
            {
                if (mView != null)
                {
                    if (rsp.role_list.Count <= 0)
                    {
                        UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(378));
                    }
                    (mView as PanelFriendsView).UpdateSearchResult(rsp.role_list);
                }
            }
            else
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetErrorNoteStringById(rsp.ret));
        }

        /// <summary>
        /// is_account_friend decides which detail cache is updated and which list view is redrawn.
        /// The pending new-friend tip is shown here because its name lookup needs the details just
        /// stored.
        /// </summary>
        private void OnReceiveIconInfo(IExtensible Rps)
        {
            InfoRoleIconInfoMGetRsp rps = Rps as InfoRoleIconInfoMGetRsp;
            if (rps == null)
                return;
            if (rps.ret.ret == 0)
            {
                DataPlayerInfo playerInfo = DataManager.Instance.PlayerInfo;
                if (playerInfo != null)
                {
                    if (rps.is_account_friend)
                    {
                        playerInfo.UpdatePlayersDetails(rps.role_list);
                    }
                    else
                    {
                        playerInfo.UpdatePlatPlayersDetails(rps.role_list);
                    }
                }
                    
                PopAddNewFriendNote();
                //更新列表的时候，搜索列表的时候会刷新这数据，会影响总数，故新增通知。
                PanelEvents.notifier.DispatchCmd("RECEIVE_ROLE_ICON_INFO", null);
                if (mView != null && mView.IsOpen())
                {
                    if (rps.is_account_friend)
                    {
                        (mView as PanelFriendsView).UpdateInvitationListView();
                    }
                    else
                    {
                        (mView as PanelFriendsView).UpdateInvitationPlatListView();
                    }
                }
                    
            }
            else 
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(rps.ret), true, false, 0);
        }

        void PopAddNewFriendNote()
        {
            // A uid of 0 means no new friend is waiting. The uid is cleared even if no details
            // were found, so each new friend gets at most one attempt.
            if (mCurNewFriendUid > 0)
            {
                PbRoleIconInfo infoDetailed = DataManager.Instance.PlayerInfo.GetRoleDetailsByUid(mCurNewFriendUid);
                if (infoDetailed != null)
                {
                    string stringName = string.Format(ExtensionMethods.GetStringById(406), infoDetailed.name);
                    UIPanelManager.ShowTipsWithText(stringName);
                }
                mCurNewFriendUid = 0;
            }
        }

        /// <summary>
        /// CheckFriendInfo must run before RoleSocialInfo is overwritten, since it compares against
        /// the old friend count. Two icon requests follow. The first, flagged true, covers friends,
        /// the black list and invitations. The second, flagged false, covers account friends and is
        /// sent even when that list is empty.
        /// </summary>
        void OnReceiveSocialInfo(IExtensible Rps)
        {
            GetSocialInfoRsp rps = Rps as GetSocialInfoRsp;
            if (rps != null && rps.ret.ret == 0)
            {
                if(isSocailInfoChanged)
                {
                    CheckFriendInfo(rps.social_info);
                    isSocailInfoChanged = false;
                }
                DataManager.Instance.PlayerInfo.RoleSocialInfo = rps.social_info;
                DataManager.Instance.PlayerInfo.RolePlatInfo = rps.account_friends;
                InfoRoleIconInfoMGetReq IconInfoReq = new InfoRoleIconInfoMGetReq();
                for (int i = 0, count = rps.social_info.friend_list.Count; i < count; i++)
                {
                    PbSocialFriend friend = rps.social_info.friend_list[i];
                    IconInfoReq.uid_list.Add(friend.uid);
                }
                for (int i = 0, count = rps.social_info.black_list.Count; i < count; i++)
                {
                    ulong uid = rps.social_info.black_list[i];
                    IconInfoReq.uid_list.Add(uid);
                }
                for (int i = 0, count = rps.social_info.invitation_list.Count; i < count; i++)
                {
                    PbSocialInvitation invitation = rps.social_info.invitation_list[i];
                    IconInfoReq.uid_list.Add(invitation.uid);
                }
                IconInfoReq.is_account_friend = true;
                NetworkManager.Instance.SendCmd(E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ, IconInfoReq);
                
                
                InfoRoleIconInfoMGetReq platIconInfoReq = new InfoRoleIconInfoMGetReq();
                for (int i = 0, count = rps.account_friends.Count; i < count; i++)
                {
                    AccountFriendInfo rolePlatFriend = rps.account_friends[i];
                    platIconInfoReq.is_account_friend = false;
                    platIconInfoReq.uid_list.Add(rolePlatFriend.uid);
                }
                NetworkManager.Instance.SendCmd(E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ, platIconInfoReq);
            }
            else
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetErrorNoteStringById(rps.ret));
        }

        /// <summary>
        /// 好友时效检查
        /// </summary>
        void CheckFriendInfo(PbRoleSocialInfo socialInfo)
        {
            if (socialInfo == null)
            {
                return;
            }
                
            //获得拿到的好友数据的数量
            int nowCount = socialInfo.friend_list.Count;
            //获得之前好友数据的数量
            int preCount = playerInfo.GetFriendCount();
            // Only counts are compared. Going from 3 to 4 friends looks for the newcomer, and
            // going from 4 to 3 looks for the lost one. A simultaneous add and loss that leaves
            // the count unchanged shows no tip.
            if (nowCount > preCount)//添加好友
            {
                CheckNewFriendUid(socialInfo);
            }
            else if (nowCount < preCount)//好友时效
            {
                ShowLostFriendNote(socialInfo);
            }
        }

        /// <summary>
        /// 检测是否有新增好友
        /// </summary>
        void CheckNewFriendUid(PbRoleSocialInfo socialInfo)
        {
            // Scans the whole list, so with several new friends the last one found wins and only
            // that one gets a tip. Nothing is recorded while in a battle scene.
            for (int i = 0; i < socialInfo.friend_list.Count; i++)
            {
                bool isNewFriend = playerInfo.IsNewFriend(socialInfo.friend_list[i].uid);
                if (isNewFriend && !DataManager.Instance.GlobalData.IsInBattleScene())
                {
                    mCurNewFriendUid = socialInfo.friend_list[i].uid;
                }
            }
        }

        /// <summary>
        /// 失去好友弹出提示
        /// </summary>
        void ShowLostFriendNote(PbRoleSocialInfo socialInfo)
        {
            ulong newFriendUid = 0;
            // For each cached friend, the inner loop clears the uid if the new list still contains
            // it. Any uid left non-zero is lost. For example, cached A, B, C against new A, C
            // leaves B, which gets a tip, cleared unread chat and a red-pointer refresh.
            List<PbRoleIconInfo> curInfo = playerInfo.GetFriendsInfoSortByOnlineState();
            for (int i = 0; i < curInfo.Count; i++)
            {
                newFriendUid = curInfo[i].uid;
                for (int j = 0; j < socialInfo.friend_list.Count; j++)
                {
                    //跳过不做处理
                    if (newFriendUid == socialInfo.friend_list[j].uid)
                    {
                        newFriendUid = 0;
                        break;
                    }
                }
                if(newFriendUid > 0)
                {
                    //time is over,socailInfo will zero and friend is lose,pop the note
                    PbRoleIconInfo infoUid = playerInfo.GetRoleDetailsByUid(newFriendUid);
                    if (infoUid != null)
                    {
                        string stringName = string.Format(ExtensionMethods.GetStringById(412), infoUid.name);
                        UIPanelManager.ShowTipsWithText(stringName);
                    }
                    ChatModel.Instance.ClearUnReadMsgCnt(EChatType.E_CHAT_TYPE_FRIEND, newFriendUid);
                    PanelEvents.notifier.DispatchCmd("SHOW_RED_POINTER", null);
                }

            }
        }

        /// <summary>
        /// 重新拉取好友信息
        /// </summary>
        void ReExtractSocailInfo(IExtensible Rps)
        {
            // The notification is cast before the checks, and its new_friend_inv is shown only
            // after the checks pass and a refetch has been sent.
            ClientUpdateSocialInfoNotify notify = Rps as ClientUpdateSocialInfoNotify;
            
            if (!SimpleSingleton<NetworkManager>.HasInstance())
            {
                return;
            }

            ulong fuid = (ulong) SimpleSingleton<NetworkManager>.Instance.GetDecoder().RecvHead.uid;
            if (SimpleSingleton<DataManager>.Instance.PlayerInfo == null)
            {
                return;
            }
			
            ulong uid = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMyUID();
            if (fuid != uid)
            {
                return;
            }
            
            isSocailInfoChanged = true;
            ReacquireSocailInfo();
            //弹出新的好友请求提醒。
            CreateAddFriendTips(notify.new_friend_inv);
        }
        
        /// <summary>
        /// Only in the main scene. If the PlayerPrefs key exists, the popup appears only when the
        /// current time exceeds the stored one. Without the key it always appears.
        /// </summary>
        void CreateAddFriendTips(PbRoleIconInfo info)
        {
            if (info == null)
                return;

            if ((uint)DataManager.Instance.GlobalData.CurSceneName != (uint)ECurSceneType.MAIN_SCENE)
            {
                return;   
            }
            
            object[] param = new object[] { info };
            if (PlayerPrefs.HasKey("PanelTipsWithAddFriendTime"))
            {
                int preTime = PlayerPrefs.GetInt("PanelTipsWithAddFriendTime");
                int nowTime = GetCurrentTime();
                if (nowTime > preTime)
                {
                    UIPanelManager.ShowPanelByTopCanvas("PanelTipsWithAddFriend", param);
                }
            }
            else
            {
                UIPanelManager.ShowPanelByTopCanvas("PanelTipsWithAddFriend", param);
            }
        }

        /// <summary>
        /// Seconds elapsed since a fixed reference time converted to local time, truncated to int
        /// so it can be compared with the value stored in PlayerPrefs.
        /// </summary>
        public int GetCurrentTime()
        {
            System.TimeSpan elapsed = System.DateTime.Now - System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(2018, 1, 1));
            int seconds = (int)elapsed.TotalSeconds;
            return seconds;
        }

        private void OnLoginSuccess(IExtensible Rsp)
        {
            ReacquireSocailInfo();
        }

        /// <summary>
        /// Sends an empty request and does not wait for a reply. OnReceiveSocialInfo is the handler
        /// that casts replies to GetSocialInfoRsp.
        /// </summary>
        private void ReacquireSocailInfo()
        {
            GetSocialInfoReq socialInfoReq = new GetSocialInfoReq();
            NetworkManager.Instance.SendCmd(E_NetZoneCmd.GET_SOCIAL_INFO_REQ, socialInfoReq);
        }

        /// <summary>
        /// The event arguments are ignored. Any panel-open event simply shows the view.
        /// </summary>
        private void Open(ref EventArguments e)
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

        /// <summary>
        /// Runs once, guarded by mIsDisposed. It disposes the base first, then unregisters every
        /// handler bound in InitEvent.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed) return;
            mIsDisposed = true;
            base.Dispose();
            RemoveEvnets();
        }
    }
}
