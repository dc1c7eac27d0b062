using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using System;

namespace DRALEBEX
{
    class ChatFriendsPanel : IDisposable
    {
        GameObject mView;
        UGUIScrollPanelV mScrollControlV;
        UIScroller mFriendsScroll;
        GameObject mImgNoSelect;
        Text mTextFriendsNum;
        GameObject mImgFriendOffline;
        GameObject mSelectedTag;

        Dictionary<GameObject, ulong> mFrinedItem2Uid = new Dictionary<GameObject, ulong>();

        ulong mSelectId = 0;
        XDictionary<ulong, GameObject> mDicFriendRedPoint = null;

        List<GameObject> mFriendsItems = new List<GameObject>();
        string mColorOnline = "<Color=#63ff25>{0}</color>";
        string mColorInGame = "<Color=#FFA126>{0}</color>";
        string mColorOffline = "<Color=#667D80>{0}</color>";
        string mStrFriendListNote = "<color=#336266>{0}</color>\r\n            <color=#FFFFFF>{1}</color><color=#4c9399>/{2}</color>";
        float mCD_Time = 0f;
        PanelMainChat mMainChat = null;
        Action mActOnSelectFriend = null;

        /// <summary>
        ///  联系人列表
        /// </summary>
        List<proto.PbRoleIconInfo> mFriendsList;
        int mCurFriendItemTotalCount = 0;

        Action<int> mActOnUnShowMsgCount;
        Action<int> mActOnMsgItemShow;
        Action<int> mActOnMsgItemAppend;

        public ChatFriendsPanel(PanelMainChat mainChat)
        {
            mView = mainChat.FindChildObj("FriendsPanel");
            mMainChat = mainChat;
            mSelectedTag = mainChat.FindChildObj("FriendsPanel/FriendsScrollRect/ImgSelect");
            mImgNoSelect = mView.FindChildObj("ImgNoSelect");
            mImgNoSelect.GetComponent<Text>().SetTextById(3015);
            mImgFriendOffline = mView.FindChildObj("ImgFriendOffline");
            mTextFriendsNum = mView.FindChildObj("ImgNumBg/TextNum").GetComponent<Text>();
            mScrollControlV = mView.FindChildObj("MsgScrollRect").GetComponent<UGUIScrollPanelV>();
            mFriendsScroll = mView.FindChildObj("FriendsScrollRect").GetComponent<UIScroller>();

            mScrollControlV.InitItemType<ChatItem>(5);
            mScrollControlV.Init();
            mScrollControlV.MaxCount = 50;
            mScrollControlV.IsAutoUp = true;
            mScrollControlV.ItemMaxWidth = 750;
            mScrollControlV.ActOnItemShow = OnMsgItemShow;
            mScrollControlV.ActOnItemAppend = OnMsgItemAppend;
            string on = ExtensionMethods.GetStringById(3016);
            on = string.Format(mStrFriendListNote, on, 0, 0);
            mTextFriendsNum.SetText(on);
            mDicFriendRedPoint = new XDictionary<ulong, GameObject>();
        }

        public Action ActOnSelectFriend
        {
            set
            {
                mActOnSelectFriend = value;
            }
        }

        public ulong SelectId
        {
            get
            {
                return mSelectId;
            }
        }

        public Action<int> ActOnUnShowMsgCount
        {
            set
            {
                mActOnUnShowMsgCount = value;
            }
        }

        public Action<int> ActOnMsgItemShow
        {
            set
            {
                mActOnMsgItemShow = value;
            }
        }

        public Action<int> ActOnMsgItemAppend
        {
            set
            {
                mActOnMsgItemAppend = value;
            }
        }

        public void ShowMsg(proto.ClientPushChat info)
        {
            var uid = info.dist_uid_list[0];
            var meId = DataManager.Instance.PlayerInfo.RoleInfo.register_info.uid;
            if (uid == meId)
            {
                uid = info.sender.uid;
            }
            if (mSelectId == uid)
            {
                var chatArr = ChatModel.Instance.GetFriendsChatInfos(0);
                if (chatArr != null && chatArr.Count > 0)
                {
                    mScrollControlV.Append(chatArr[chatArr.Count - 1]);
                }
            }
        }

        public bool OnSelectFriend(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            if (null == obj || !mFrinedItem2Uid.ContainsKey(obj))
            {
                return false;
            }
            var uid = mFrinedItem2Uid[obj];
            if (mSelectId == uid)
            {
                return false;
            }

            mImgFriendOffline.SetActive(false);
            return ShowCurSelectedFriendMsg(uid);
        }

        void SetSelectedTagByFriendUid(ulong uid)
        {
            for (int i = 0, imax = mFriendsItems.Count; i < imax; i++)
            {
                if (mFrinedItem2Uid[mFriendsItems[i]] == uid)
                {
                    SetSelectedTag(mFriendsItems[i]);
                }
            }
        }

        void SetSelectedTag(GameObject obj)
        {
            var tempRoll = mSelectedTag.GetComponentInParent<UIMultiScrollIndex>();
            if (null != tempRoll)
            {
                tempRoll.RemoveChildObj(mSelectedTag);
            }

            mSelectedTag.SetActive2(true);
            mSelectedTag.transform.parent = obj.transform;
            mSelectedTag.transform.SetAnchoridPosition(new Vector3(7, 0, 0));

            var scrollIndex = obj.GetComponent<UIScrollIndex>();
            if (null != scrollIndex)
            {
                scrollIndex.AddChildObj(mSelectedTag);
            }
        }

        void SendReadFriendOfflineMsgCmd(ulong friendUid)
        {
            uint unReadMsgCnt = ChatModel.Instance.GetUnReadMsgCnt(proto.EChatType.E_CHAT_TYPE_FRIEND, friendUid);
            if (unReadMsgCnt > 0)
            {
                proto.ChatReadOfflineMsgReq req = new proto.ChatReadOfflineMsgReq();
                req.friend_uid = friendUid;
                NetworkManager.Instance.SendCmd(E_NetZoneCmd.CHAT_READ_OFFLINE_MSG_REQ, req);
            }
        }

        void ShowSelectedMsgPanel()
        {
            mScrollControlV.RemoveAllItems();
            uint unReadMsgCnt = ChatModel.Instance.GetUnReadMsgCnt(proto.EChatType.E_CHAT_TYPE_FRIEND, 0);
            if (mSelectId == 0 && unReadMsgCnt > 0)
            {
                ulong selectFriendUID = 0;
                var itemobj = GetUnreadMsgFriendItemObj(ref selectFriendUID);
                if (null != itemobj)
                {
                    OnSelectFriend(itemobj, null);
                    mSelectId = selectFriendUID;
                    return;
                }
            }

            List<proto.ClientPushChat> chatArr = ChatModel.Instance.GetFriendsChatInfos(mSelectId);
            for (int i = 0; i < chatArr.Count; ++i)
            {
                var it = chatArr[i];
                if (null == it)
                {
                    continue;
                }
                mScrollControlV.Append(it);
            }
            if (mSelectId == 0)
            {
                mImgNoSelect.SetActive(true);
            }
            else
            {
                mImgNoSelect.SetActive(false);
            }
        }

        GameObject GetUnreadMsgFriendItemObj(ref ulong friendUID)
        {
            for (int i = 0, imax = mFriendsItems.Count; i < imax; i++)
            {
                var itemObj = mFriendsItems[i];
                if (mFrinedItem2Uid.ContainsKey(itemObj))
                {
                    friendUID = mFrinedItem2Uid[itemObj];
                    uint unReadMsgCnt = ChatModel.Instance.GetUnReadMsgCnt(proto.EChatType.E_CHAT_TYPE_FRIEND, friendUID);
                    if (unReadMsgCnt > 0)
                    {
                        return itemObj;
                    }
                }
            }
            return null;
        }

        public void OnUpdateFriends()
        {
            if (mView == null || !mView.activeSelf)
            {
                return;
            }
            InitFriendsInfo();
            SetUnOnlineNoteState(mSelectId);
        }

        void InitFriendItemData(UIScrollIndex transItem, int index)
        {
            var info = mFriendsList[index];
            ChatFriendItemDesc db = transItem.GetComponent<ChatFriendItemDesc>();
            if (db != null && info != null)
            {
                //背景的表现状态机
                var stateCtrler = db.HeadImgStateController;

                db.Level.SetText(info.level + "");
                db.Name.SetText(UIGlobalFunction.Instance.GetEffectiveStr(db.Name, info.name));
                db.HeadIcon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int)info.image_id);
                string onlinenote = string.Empty;
                int onlineNoteId = 0;
                if (info.is_online)
                {
                    if (info.cur_action == 1)
                    {
                        onlinenote = mColorInGame;
                        onlineNoteId = 143;
                    }
                    else
                    {
                        onlinenote = mColorOnline;
                        onlineNoteId = 144;
                    }
                    GrayUtils.SetImageGrayForMask(db.HeadIcon, false);
                    //PRESSED为联机状态
                    stateCtrler.SetState(BtnStateController.E_BtnState.PRESSED);
                }
                else
                {
                    onlinenote = mColorOffline;
                    onlineNoteId = 3027;

                    //NORMAL为离线状态
                    stateCtrler.SetState(BtnStateController.E_BtnState.NORMAL);

                    GrayUtils.SetImageGrayForMask(db.HeadIcon, true);
                }

                string note = ExtensionMethods.GetStringById(onlineNoteId);
                note = string.Format(onlinenote, note);
                db.OnLine.SetText(note);

                if (!mFriendsItems.Contains(transItem.gameObject))
                {
                    mFriendsItems.Add(transItem.gameObject);
                }
                if (!mFrinedItem2Uid.ContainsKey(transItem.gameObject))
                {
                    mFrinedItem2Uid.Add(transItem.gameObject, info.uid);
                }
                mFrinedItem2Uid[transItem.gameObject] = info.uid;

                if (mSelectId == info.uid)
                {
                    SetSelectedTag(transItem.gameObject);
                }

                mFrinedItem2Uid[transItem.gameObject] = info.uid;
                UGUIClickHandler.Get(transItem.gameObject).RemoveAllHandler(true);
                UGUIClickHandler.Get(transItem.gameObject).onPointerClick += OnSelectFriend;
            }
        }

        void OnMsgItemShow(BaseScrollItem item)
        {
            if (mActOnMsgItemShow != null)
            {
                mActOnMsgItemShow(mScrollControlV.UnShowCount);
            }
        }

        void OnMsgItemAppend(BaseScrollItem item)
        {
            if (mActOnUnShowMsgCount != null)
            {
                mActOnUnShowMsgCount(mScrollControlV.UnShowCount);
            }
        }

        public void Clear()
        {
            mScrollControlV.Reset();
        }

        public void SetActive(bool b)
        {
            mView.SetActive(b);
            if (b)
            {
                mScrollControlV.GoToBottom();
                StartTimer();
            }
            else
            {
                RemoveCD();
                RemoveEvent();
            }
        }

        public void GoingBottom()
        {
            mScrollControlV.GoToBottom();
        }

        void RefreshRedPointItem()
        {
        }

        //setting chat and friend red point display
        public void UpdateRedPoint()
        {
            for (int i = 0, imax = mFriendsItems.Count; i < imax; i++)
            {
                var textRedPoint = mFriendsItems[i].GetComponent<ChatFriendItemDesc>();
                var info = mFriendsList[i];
                textRedPoint.RedTag.SetActive(false);
                if (info.uid == mSelectId)
                {
                    continue;
                }
                uint unReadMsgCnt = ChatModel.Instance.GetUnReadMsgCnt(proto.EChatType.E_CHAT_TYPE_FRIEND, info.uid);
                unReadMsgCnt = unReadMsgCnt > 99 ? (uint)99 : unReadMsgCnt;
                if (unReadMsgCnt == 0)
                {
                    textRedPoint.RedTag.SetActive(false);
                }
                else
                {
                    int unreadMsgCnt = (int)unReadMsgCnt;
                    textRedPoint.MsgCount.SetText(unreadMsgCnt);
                    textRedPoint.RedTag.SetActive(true);
                }
            }
        }

        public uint GetUnReadedMsgCount()
        {
            uint unReadMsgCnt = 0;
            mFriendsList = ChatModel.Instance.GetFriendInfos();
            if (mFriendsList == null)
            {
                return unReadMsgCnt;
            }
            for (int i = 0, imax = mFriendsList.Count; i < imax; i++)
            {
                var info = mFriendsList[i];
                uint tchatcnt = ChatModel.Instance.GetUnReadMsgCnt(proto.EChatType.E_CHAT_TYPE_FRIEND, info.uid);
                unReadMsgCnt = unReadMsgCnt + tchatcnt;
            }
            return unReadMsgCnt;
        }

        ChatFriendsItem FindFriends(ulong uid)
        {
            return null;
        }

        void InitFriendsInfo()
        {
            mFriendsList = ChatModel.Instance.GetFriendInfos();
            if (mFriendsList == null)
            {
                return;
            }

            if (mFriendsList.Count != mCurFriendItemTotalCount)
            {
                mCurFriendItemTotalCount = mFriendsList.Count;
                if (null != mFriendsScroll)
                {
                    mFriendsItems.Clear();
                    mFrinedItem2Uid.Clear();
                    mFriendsScroll.CreateScroll(mFriendsList.Count, 10, (trans, idx) =>
                    {
                        InitFriendItemData(trans, idx);
                    });
                }
            }
            else
            {
                mFriendsScroll.UpdateData();
            }

            if (mSelectId != 0 && !DataManager.Instance.PlayerInfo.IsFriend(mSelectId))
            {
                ChatModel.Instance.ClearMsgByUID(mSelectId);
                mSelectId = 0;
                mSelectedTag.SetActive2(false);
                ShowSelectedMsgPanel();
                if (mMainChat != null)
                {
                    mMainChat.ResetOperationPanel(false);
                }
            }

            string on = ExtensionMethods.GetStringById(3016);
            int onlineCnt = DataManager.Instance.PlayerInfo.GetOnlineFriendsCount();
            on = string.Format(mStrFriendListNote, on, onlineCnt, mFriendsList.Count);
            mTextFriendsNum.SetText(on);

            RefreshRedPointItem();
            UpdateRedPoint();
            if (ChatModel.HasInstance())
            {
                ChatModel.Instance.UpdateMenuChatUnReadFriendMsgCount();
            }
        }

        public void SetCurSelectedFriendUID(ulong uid)
        {
            mSelectId = uid;
        }

        /// <summary>
        /// 设置离线提示状态
        /// </summary>
        /// <param name="uid"> 联系人uid</param>
        void SetUnOnlineNoteState(ulong uid)
        {
            if (uid != 0)
            {
                proto.PbRoleIconInfo info = ChatModel.Instance.GetFriendInfoByUid(uid);
                if (info != null && info.is_online)
                {
                    mImgFriendOffline.SetActive(false);
                }
                else
                {
                    mImgFriendOffline.SetActive(true);
                }
            }
        }
        #region logic and view control

        /// <summary>
        /// OnSelectFriend
        /// </summary>
        /// <param name="uid"> 联系人uid</param>
        public bool ShowCurSelectedFriendMsg(ulong uid)
        {
            SetUnOnlineNoteState(uid);
            SetSelectedTagByFriendUid(uid);

            mSelectId = uid;

            SendReadFriendOfflineMsgCmd(uid);

            if (mActOnSelectFriend != null)
            {
                mActOnSelectFriend();
            }

            ShowSelectedMsgPanel();

            if (SelectId != 0)
            {
                ChatModel.Instance.ClearUnReadMsgCnt(proto.EChatType.E_CHAT_TYPE_FRIEND, SelectId);
                var info = ChatModel.Instance.GetFriendInfoByUid(SelectId);
                var heroinfo = HeroClickMsgInfo.Get();
                heroinfo.msgInfo = info;
                PanelEvents.notifier.DispatchCmd("CLICK_HERO_HEAD_IN_CHAT_PANEL", heroinfo);
            }
            UpdateRedPoint();
            mMainChat.ShowUnReadMsgCount(null);

            mMainChat.HidePhizsView();
            return true;
        }

        void ResetFriendsList()
        {

        }
        #endregion

        void StartTimer()
        {
            mCD_Time = 0;
            GlobalLogic.gTimer.AddUpdateHandler(OnTimerHandler);
        }

        bool OnTimerHandler(float t)
        {
            mCD_Time -= t;
            if (mCD_Time < 0)
            {
                mCD_Time = GameConfig.GET_SOCAIL_INFO_INTERVAL_TIME;
                ChatModel.Instance.UpdateOnlineInfo();
            }
            return false;
        }

        void RemoveCD()
        {
            GlobalLogic.gTimer.RemoveUpdateHandler(OnTimerHandler);
            mCD_Time = 0;
        }

        public void OnShow()
        {
            InitFriendsInfo();
            ShowCurSelectedFriendMsg(mSelectId);
        }

        public void OnHide()
        {
            RemoveCD();
            RemoveEvent();
            mSelectId = 0;//隐藏聊天界面时清空当前的聊天对象信息

            mSelectedTag.SetActive2(false);
            mImgFriendOffline.SetActive(false);
            mImgNoSelect.SetActive(false);
        }

        public void OnDestory()
        {
            OnHide();
            mScrollControlV.Reset();
            if (null != mScrollControlV)
            {
                mScrollControlV.Dispose();
                mScrollControlV = null;
            }
            mView = null;
            mImgNoSelect = null;
            mTextFriendsNum = null;
            mImgFriendOffline = null;
            mDicFriendRedPoint = null;
            mMainChat = null;
            mActOnSelectFriend = null;
        }
        void RemoveEvent()
        {

        }
        #region IDisposable Support
        private bool mDisposed = false;
        public virtual void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;
            mView = mView.TryDispose();
            mScrollControlV = mScrollControlV.TryDispose();
            mFriendsScroll = mFriendsScroll.TryDispose();
            mImgNoSelect = mImgNoSelect.TryDispose();
            mTextFriendsNum = mTextFriendsNum.TryDispose();
            mImgFriendOffline = mImgFriendOffline.TryDispose();
            mDicFriendRedPoint = mDicFriendRedPoint.TryDispose();
            mMainChat = null;
            mActOnSelectFriend = mActOnSelectFriend.TryDispose();
            mActOnMsgItemShow = mActOnMsgItemShow.TryDispose();
            mActOnMsgItemAppend = mActOnMsgItemAppend.TryDispose();
            mFriendsScroll = mFriendsScroll.TryDispose();
            RemoveEvent();
        }
        #endregion
    }
}
