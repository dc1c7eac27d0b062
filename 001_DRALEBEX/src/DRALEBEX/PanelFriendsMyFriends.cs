/*
 * Shows the player's friend list as a scrolling list and opens three overlays: pending friend
 * requests, intimacy info and blocked players. Init finds every child object by path under two
 * roots, its own RootObj and the panel root passed in, then wires click handlers and localized
 * labels. OnShow closes all overlays and rebuilds the friend list from DataManager's PlayerInfo.
 * Each row's buttons are recorded in mDicItem2UID, so one shared handler per button kind can tell
 * which player was clicked. mSubViewType records the open overlay and stops ShowApListView from
 * redrawing when the request overlay is not the current view. Accepting or rejecting a request and
 * changing the search toggle send network requests, and lists are re-read from PlayerInfo on the
 * next refresh.
 */
using proto;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;



namespace DRALEBEX
{
    /// <summary>
    /// 我的好友界面
    /// </summary>
    public class PanelFriendsMyFriends : BasePanelSubPageView
    {
        /// <summary>
        /// Holds one of the SubViewType constants. The open and close handlers set it, ResetData
        /// puts it back to FriendsListView, and ShowApListView is the only reader.
        /// </summary>
        private int mSubViewType;               //0：好友列表 1：申请列表 2：亲密度 3：黑名单

        /// <summary>
        /// Found under RootObj at "ViewZone/Container" and released in Dispose and OnDestroy, but
        /// not read anywhere else in this class.
        /// </summary>
        private GameObject mListContainer;      //列表父节点

        /// <summary>
        /// UIScroller on the "ViewZone" child that reuses row objects. CreateScroll rebuilds the
        /// rows for a new count, and UpdateData refills the rows that already exist.
        /// </summary>
        private UIScroller mFriendItemCreator;

        private GameObject mBtnApList;          //申请列表按钮

        private GameObject mBtnBlackList;       //黑名单按钮

        private GameObject mBtnIntimacy;        //亲密度按钮

        /// <summary>
        /// Red dot on the request button. UpdateFriendsView shows it whenever PlayerInfo reports a
        /// pending invitation.
        /// </summary>
        private GameObject mBtnApListRedPoint;  //等于列表红点提示

        /// <summary>
        /// The request overlay objects from here down are found under mParentObj, the panel root,
        /// not under RootObj, so they sit outside this sub-page's own hierarchy.
        /// </summary>
        private GameObject mApListView;         //等于列表界面

        private Text mApLiseTopNote;            //等于列表界面标题

        private GameObject mTopRightLine;       //等于列表界面标题右侧横线

        private GameObject mApListEmptyObj;     //等于列表界面空物体

        private GameObject mApListContainer;    //等于列表界面容器

        /// <summary>
        /// Its isOn is loaded from the role's reject_friend flag each time the request overlay
        /// opens, and every change sends a search-visibility request.
        /// </summary>
        private Toggle mToggleReceive;

        private Text mToggleReceiveText;        //开关

        private Text mApListEmptyNote;  //空提示

        private Text mApListTitle;      //案列表界面标题

        /// <summary>
        /// The "ApList/Bg" background. OpenApList turns it on, and both close paths and ResetData
        /// turn it off together with mApListView.
        /// </summary>
        private GameObject mApContainer;        //等于列表界面背景容器

        private GameObject mBtnCloseApList;     //关闭等于列表界面按钮

        /// <summary>
        /// Found in Init but not read anywhere else in this class.
        /// </summary>
        private Text mPlayerDetailDescText;     //玩家详情文本描述

        private Text mIntimacyDescText;         //亲密度描述文本

        private Text mIntimacyViewTopText;      //亲密度头部文本

        private GameObject mIntimacyView;       //亲密度界面

        private GameObject mBtnCloseIntimacyView;

        private GameObject mBlackListView;      //黑名单界面

        private Text mBlackListTopNote;         //黑名单头部文本

        private GameObject mBlackListEmptyObj;  //黑名单空物体

        private GameObject mBlackListContainer; //黑名单容器

        private Text mBlackListEmptyNote;       //黑名单空提示

        private GameObject mBtnCloseBlackList;  //关闭黑名单界面按钮

        /// <summary>
        /// MultplyItem on the blacklist container. It is cached once in Init and fills one row per
        /// blocked player through SetBlackListItemData.
        /// </summary>
        private MultplyItem mMultplyBlackList;  //黑名单优化节点

        /// <summary>
        /// Snapshot from PlayerInfo, sorted by online state, taken in ShowFriendsList.
        /// SetFriendItemData indexes into it, so it has to match the count the scroller was built
        /// with.
        /// </summary>
        private List<PbRoleIconInfo> mFriendsList;

        /// <summary>
        /// Snapshot of pending requests taken in ShowApListView. SetApListItem indexes into it, and
        /// the accept and reject handlers use its Count to decide whether to close the overlay.
        /// </summary>
        private List<PbRoleIconInfo> mInvitationList;

        /// <summary>
        /// Snapshot of blocked players taken in OpenBlackList and read by SetBlackListItemData.
        /// </summary>
        private List<PbRoleIconInfo> mBlackList;

        private bool mIsReceivAp = true;

        /// <summary>
        /// The player uid from the last row button click. DeleteFriend reads it after the confirm
        /// dialog returns, so it must not change in between. ResetData sets it back to 0.
        /// </summary>
        private ulong mCurOperatHeroUid = 0;

        /// <summary>
        /// Friend count the scroller was last built for. A different count forces a full
        /// CreateScroll, and an equal count only calls UpdateData. It starts at 0, so an empty list
        /// never triggers a rebuild.
        /// </summary>
        private int mCurFrinedItemsTotalCount = 0;

        private GameObject mParentObj;

        /// <summary>
        /// Red dot on the panel's friend tab button, found under mParentObj. UpdateRedPointer
        /// switches it on or off.
        /// </summary>
        private GameObject mBtnRedPointer;       //红点提示

        /// <summary>
        /// The owning panel view. ShowFriendsList calls it to show or hide the no-friends note.
        /// </summary>
        private PanelFriendsView mParentView;

        /// <summary>
        /// Set on the first Dispose so any later call returns at once.
        /// </summary>
        private bool mDisposed;

        /// <summary>
        /// Maps each scroller row to its BtnStateController. SetFriendItemData switches the state
        /// on it by online status, and it is emptied whenever the scroller is rebuilt.
        /// </summary>
        private XDictionary<UIScrollIndex, BtnStateController> mDicBtnToStateController = new XDictionary<UIScrollIndex, BtnStateController>();

        /// <summary>
        /// key：gameobject，用于存取对应物体上的UID，这样点击该物体就能知道所点击的数据是属于谁的
        /// </summary>
        private XDictionary<GameObject, ulong> mDicItem2UID = new XDictionary<GameObject, ulong>();

        /// <summary>
        /// 子界面状态类型
        /// </summary>
        private class SubViewType
        {
            /// <summary>
            /// Values stored in mSubViewType. 0 is the plain friend list with no overlay open.
            /// </summary>
            public const int FriendsListView = 0;
            public const int ApListView = 1;
            public const int IntimacyView = 2;
            public const int BlackListView = 3;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="panelRoot"> 好友界面的父物体 </param>
        /// <param name="obj"> 我的好友界面父物体 </param>
        public PanelFriendsMyFriends(GameObject panelRoot, GameObject obj,PanelFriendsView parent)
        {
            // Both roots must be set before Init, because Init resolves every child by a path
            // starting from RootObj or mParentObj.
            RootObj = obj;
            mParentObj = panelRoot;
            mParentView = parent;
            Init();
        }

        public override void Dispose()
        {
            // A second Dispose call returns here and leaves the fields as they were after the
            // first one.
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
            // Each field is replaced by whatever TryDispose returns for it, covering UI
            // references, the list snapshots and both dictionaries.
            mListContainer = mListContainer.TryDispose();
            mFriendItemCreator = mFriendItemCreator.TryDispose();
            mBtnApList = mBtnApList.TryDispose();
            mBtnBlackList = mBtnBlackList.TryDispose();
            mBtnIntimacy = mBtnIntimacy.TryDispose();
            mBtnApListRedPoint = mBtnApListRedPoint.TryDispose();
            mFriendItemCreator = mFriendItemCreator.TryDispose();
            mApListView = mApListView.TryDispose();
            mApLiseTopNote = mApLiseTopNote.TryDispose();
            mApListEmptyObj = mApListEmptyObj.TryDispose();
            mApListContainer = mApListContainer.TryDispose();
            mToggleReceive = mToggleReceive.TryDispose();
            mToggleReceiveText = mToggleReceiveText.TryDispose();
            mApListEmptyNote = mApListEmptyNote.TryDispose();
            mApContainer = mApContainer.TryDispose();
            mBtnCloseApList = mBtnCloseApList.TryDispose();
            mPlayerDetailDescText = mPlayerDetailDescText.TryDispose();
            mIntimacyDescText = mIntimacyDescText.TryDispose();
            mIntimacyViewTopText = mIntimacyViewTopText.TryDispose();
            mIntimacyView = mIntimacyView.TryDispose();
            mBtnCloseIntimacyView = mBtnCloseIntimacyView.TryDispose();
            mBlackListView = mBlackListView.TryDispose();
            mBlackListTopNote = mBlackListTopNote.TryDispose();
            mBlackListEmptyObj = mBlackListEmptyObj.TryDispose();
            mBlackListContainer = mBlackListContainer.TryDispose();
            mBlackListEmptyNote = mBlackListEmptyNote.TryDispose();
            mBtnCloseBlackList = mBtnCloseBlackList.TryDispose();
            mMultplyBlackList = mMultplyBlackList.TryDispose();
            mFriendsList = mFriendsList.TryDispose();
            mInvitationList = mInvitationList.TryDispose();
            mBlackList = mBlackList.TryDispose();
            mDicItem2UID = mDicItem2UID.TryDispose();
            mParentObj = mParentObj.TryDispose();
            mDicBtnToStateController = mDicBtnToStateController.TryDispose();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // ViewZone, the three buttons and PlayerDetails are looked up under RootObj. The tab
            // red dot and the ApList, IntimacyView and BlackList overlays are looked up under
            // mParentObj.
            mListContainer = RootObj.FindChildObj("ViewZone/Container");
            mBtnRedPointer = mParentObj.FindChildObj("BtsGrounp/BtnFriend/RedIcon");
            mBtnApList = RootObj.FindChildObj("BtnApList");
            mBtnBlackList = RootObj.FindChildObj("BtnBlackList");
            mBtnIntimacy = RootObj.FindChildObj("BtnIntimacy");
            mBtnApListRedPoint = RootObj.FindChildObj("BtnApList/Red");
            mApListView = mParentObj.FindChildObj("ApList");
            mApLiseTopNote = mParentObj.GetChildUIScript<Text>("ApList/Bg/Note");
            mApListEmptyObj = mParentObj.FindChildObj("ApList/Bg/Empty");
            mToggleReceive = mParentObj.GetChildUIScript<Toggle>("ApList/Bg/Toggle");
            mToggleReceiveText = mParentObj.GetChildUIScript<Text>("ApList/Bg/Toggle/Label");
            mApListEmptyNote = mParentObj.GetChildUIScript<Text>("ApList/Bg/Empty/Note");
            mApListContainer = mParentObj.FindChildObj("ApList/Bg/List");
            mBtnCloseApList = mParentObj.FindChildObj("ApList/Bg/BtnClose");
            mApContainer = mParentObj.FindChildObj("ApList/Bg");
            mApListTitle = mParentObj.GetChildUIScript<Text>("ApList/Bg/root/Title");
            mTopRightLine = mParentObj.FindChildObj("ApList/Bg/RightTopLine");
            mFriendItemCreator = RootObj.GetChildUIScript<UIScroller>("ViewZone");
            mPlayerDetailDescText = RootObj.GetChildUIScript<Text>("PlayerDetails/Text");
            mIntimacyView = mParentObj.FindChildObj("IntimacyView");
            mIntimacyDescText = mParentObj.GetChildUIScript<Text>("IntimacyView/Text");
            mBtnCloseIntimacyView = mParentObj.FindChildObj("IntimacyView/Top/BtnClose");
            mIntimacyViewTopText = mParentObj.GetChildUIScript<Text>("IntimacyView/Top/Note");
            mBlackListView = mParentObj.FindChildObj("BlackList");
            mBlackListTopNote = mParentObj.GetChildUIScript<Text>("BlackList/Bg/Top/Note");
            mBlackListEmptyObj = mParentObj.FindChildObj("BlackList/Bg/Empty");
            mBlackListEmptyNote = mParentObj.GetChildUIScript<Text>("BlackList/Bg/Empty/Note");
            mBlackListContainer = mParentObj.FindChildObj("BlackList/Bg/List/Container");
            mBtnCloseBlackList = mParentObj.FindChildObj("BlackList/Bg/BtnClose");

            // The blacklist MultplyItem is cached here. The request list's MultplyItem is fetched
            // again on each ShowApListView call instead.
            mMultplyBlackList = mBlackListContainer.GetComponent<MultplyItem>();

            // Runs after all lookups, because the handlers and labels use the fields set above.
            InitEvent();
            InitComponentText();
        }

        /// <summary>
        /// 初始化点击事件
        /// </summary>
        public override void InitEvent()
        {
            // Each UGUIClickHandler callback gets the clicked GameObject and the PointerEventData
            // and returns a bool. The two close buttons and three open buttons are bound once here
            // for the page's lifetime.
            UGUIClickHandler.Get(mBtnApList).onPointerClick += OpenApList;
            UGUIClickHandler.Get(mBtnBlackList).onPointerClick += OpenBlackList;
            UGUIClickHandler.Get(mBtnIntimacy).onPointerClick += OpenIntimacy;
            UGUIClickHandler.Get(mBtnCloseApList).onPointerClick += CloseApLiseView;
            UGUIClickHandler.Get(mBtnCloseIntimacyView).onPointerClick += CloseIntimacyView;
            UGUIClickHandler.Get(mBtnCloseBlackList).onPointerClick += CloseBlackListView;
            // Unity's Toggle raises onValueChanged when isOn is changed from code as well. So the
            // assignment in OpenApList sends a request whenever the stored flag differs from the
            // toggle's current state.
            mToggleReceive.onValueChanged.AddListener(ReceiveApToggleChanged);
        }

        /// <summary>
        /// 初始化组件文本
        /// </summary>
        private void InitComponentText()
        {
            // Button labels are set once by text id. Only the request overlay title and the rank
            // names are re-applied through AddLansChangeListenerAndInvoke.
            ExtensionMethods.SetTextById(mBtnApList.GetChildUIScript<Text>("Text"), 146);
            ExtensionMethods.SetTextById(mBtnBlackList.GetChildUIScript<Text>("Text"), 147);
            ExtensionMethods.SetTextById(mBtnIntimacy.GetChildUIScript<Text>("Text"), 148);
            // AddLansChangeListenerAndInvoke registers the callback and also runs it right away,
            // so the title is filled before the overlay is ever shown.
            mApListTitle.AddLansChangeListenerAndInvoke((text) => { ExtensionMethods.SetTextById(text, 146); });
            ExtensionMethods.SetTextById(mApListEmptyNote, 350);
            // preferredWidth depends on the text, so it is read after SetTextById. The width is
            // capped at 845 and written back with the height left unchanged. For example, a
            // preferred width of 1000 gives 845, and 600 stays 600.
            float noApPlayerTextWidth = mApListEmptyNote.preferredWidth;
            Vector2 apEmptyNoteSize = mApListEmptyNote.rectTransform.sizeDelta;
            noApPlayerTextWidth = noApPlayerTextWidth > 845 ? 845 : noApPlayerTextWidth;
            apEmptyNoteSize.x = noApPlayerTextWidth;
            mApListEmptyNote.rectTransform.sizeDelta = apEmptyNoteSize;
            ExtensionMethods.SetTextById(mToggleReceiveText, 351);
            ExtensionMethods.SetTextById(mApLiseTopNote, 146);
            ExtensionMethods.SetTextById(mIntimacyViewTopText, 148);
            ExtensionMethods.SetTextById(mBlackListTopNote, 147);
            ExtensionMethods.SetTextById(mBlackListEmptyNote, 149);
            // Same width cap for the blacklist empty note, reusing the two locals from above.
            noApPlayerTextWidth = mBlackListEmptyNote.preferredWidth;
            apEmptyNoteSize = mBlackListEmptyNote.rectTransform.sizeDelta;
            noApPlayerTextWidth = noApPlayerTextWidth > 845 ? 845 : noApPlayerTextWidth;
            apEmptyNoteSize.x = noApPlayerTextWidth;
            mBlackListEmptyNote.rectTransform.sizeDelta = apEmptyNoteSize;

            ExtensionMethods.SetTextById(mIntimacyDescText, 150);
            // Labels the template row's buttons under the request list container. SetApListItem
            // sets the same text ids again on every filled row.
            Text textAddBtn = mApListContainer.GetChildUIScript<Text>("Container/Item/BtnAdd/Text");
            ExtensionMethods.SetTextById(textAddBtn, 394);
            Text textAddDeleteBtn = mApListContainer.GetChildUIScript<Text>("Container/Item/BtnAddDelete/Text");
            ExtensionMethods.SetTextById(textAddDeleteBtn, 393);
        }

        /// <summary>
        /// 显示时调用的
        /// </summary>
        public override void OnShow()
        {
            // ResetData runs first, so every overlay is closed and mSubViewType is back to
            // FriendsListView before the base show logic runs.
            ResetData();
            base.OnShow();
            if (null != RootObj && !RootObj.activeSelf)
            {
                RootObj.SetActive2(true);
            }
            // UpdateFriendsView does nothing unless RootObj is active, which is why the activation
            // above has to come first.
            UpdateFriendsView();
        }

        /// <summary>
        /// 点击某个按钮时并不会打开所有面板，此方法是刷新已经存在面板的数据
        /// </summary>
        private void UpdateFriendsView()
        {
            // Only refreshes while this sub-page is active. The request button's red dot follows
            // PlayerInfo.HaveInvitation.
            if (RootObj.activeSelf)
            {
                ShowFriendsList();
                mBtnApListRedPoint.SetActive2(SimpleSingleton<DataManager>.Instance.PlayerInfo.HaveInvitation());
            }
        }

        /// <summary>
        /// 检查是否有新消息
        /// </summary>
        /// <returns></returns>
        public bool HaveNewMsg()
        {
            // Returns true if there is a pending invitation or if any friend has unread
            // friend-chat messages. The loop checks every friend without stopping early. A null or
            // empty friend list leaves only the invitation check.
            bool haveInvitation = SimpleSingleton<DataManager>.Instance.PlayerInfo.HaveInvitation();
            bool haveUnReadChat = false;
            List<PbRoleIconInfo> friendsList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetFriendsInfoSortByOnlineState();
            if (null != friendsList)
            {
                for (int i = 0, iCount = friendsList.Count; i < iCount; i++)
                {
                    PbRoleIconInfo friendInfo = friendsList[i];
                    uint unReadCnt = SimpleSingleton<ChatModel>.Instance.GetUnReadMsgCnt(EChatType.E_CHAT_TYPE_FRIEND, friendInfo.uid);
                    haveUnReadChat |= (unReadCnt > 0);
                }
            }
            return haveInvitation || haveUnReadChat;
        }

        /// <summary>
        /// ok
        /// 刷新的时候重新请求好友界面
        /// </summary>
        private void ShowFriendsList()
        {
            // A null result returns early and leaves the scroller, its maps and the no-friends
            // note as they were.
            mFriendsList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetFriendsInfoSortByOnlineState();
            if (null == mFriendsList)
                return;

            // Example: the list was built for 5 friends and PlayerInfo now returns 6. The count
            // changes, both maps are cleared and the scroller is rebuilt for 6. If it returns 5
            // again, only UpdateData runs.
            if (mFriendsList.Count != mCurFrinedItemsTotalCount)
            {
                mCurFrinedItemsTotalCount = mFriendsList.Count;
                if (null != mFriendItemCreator)
                {
                    // Both maps are keyed by row objects that the rebuild binds again, so they are
                    // emptied before CreateScroll fills them anew through SetFriendItemData.
                    mDicBtnToStateController.Clear();
                    mDicItem2UID.Clear();
                    mFriendItemCreator.CreateScroll(mCurFrinedItemsTotalCount, 10, SetFriendItemData);
                }
            }
            else
            {
                mFriendItemCreator.UpdateData();
            }

            if (RootObj.activeSelf)
            {
                // The note shows only when the friend list is empty.
                mParentView.SetNoFriendNote(mFriendsList.Count <= 0);
            }
        }

        /// <summary>
        /// ok
        /// 设置列表物体数据
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="index"></param>
        private void SetFriendItemData(UIScrollIndex tranItem, int index)
        {
            // Called by the scroller for each bound row with the data index of that row. The index
            // reads mFriendsList, so it must match the list's count.
            Transform trans = tranItem.transform;
            PbRoleIconInfo friendInfo = mFriendsList[index];
            if (friendInfo == null)
                return;
            // The add-then-assign pair makes sure the row has an entry and that it points at this
            // row's current controller.
            BtnStateController btnStateController = trans.GetComponent<BtnStateController>();
            if (!mDicBtnToStateController.ContainsKey(tranItem))
            {
                mDicBtnToStateController.Add(tranItem, btnStateController);
            }
            mDicBtnToStateController[tranItem] = btnStateController;
            FriendListItemDesc desc = trans.GetComponent<FriendListItemDesc>();
            desc.Icon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int)friendInfo.image_id);
            desc.Level.SetText(friendInfo.level);
            // The name is passed through GetEffectiveStr together with the Name Text component
            // before it is shown.
            desc.Name.SetText(UIGlobalFunction.Instance.GetEffectiveStr(desc.Name, friendInfo.name));
            SetRankData(desc, friendInfo);
            // The red dot on the chat button is shown only when this friend has unread friend-chat
            // messages.
            uint unReadCnt = SimpleSingleton<ChatModel>.Instance.GetUnReadMsgCnt(EChatType.E_CHAT_TYPE_FRIEND, friendInfo.uid);
            desc.BtnChatRedPointer.SetActive2(unReadCnt > 0);
            // Online friends get a colored icon, the PRESSED button state and status text id 144,
            // which is replaced by id 163 when cur_action is 1. Offline friends get the offline
            // marker, label id 145 with the time derived from last_online_time, a gray icon and
            // the NORMAL state.
            if (friendInfo.is_online)
            {
                desc.OffLine.SetActive2(false);
                desc.LastOnLineNote.gameObject.SetActive2(false);
                desc.LastOnLineTime.SetText(ExtensionMethods.GetStringById(144));
                GrayUtils.SetImageGrayForMask(desc.Icon, false);
                mDicBtnToStateController[tranItem].SetState(BtnStateController.E_BtnState.PRESSED);
                if(friendInfo.cur_action == 1)
                {
                    desc.LastOnLineTime.SetText(ExtensionMethods.GetStringById(163));
                }
            }
            else
            {
                desc.OffLine.SetActive2(true);
                string lastOnlineTime = TimeUtil.LastLoginString((int)friendInfo.last_online_time);
                desc.LastOnLineNote.gameObject.SetActive2(true);
                desc.LastOnLineNote.SetTextById(145);
                desc.LastOnLineTime.SetText(lastOnlineTime);
                GrayUtils.SetImageGrayForMask(desc.Icon, true);
                mDicBtnToStateController[tranItem].SetState(BtnStateController.E_BtnState.NORMAL);
            }

            // Rows are reused, so the old handlers are removed before new ones are added. Without
            // this, one click would run a handler once for every time the row had been bound.
            UGUIClickHandler.Get(desc.BtnChat.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(desc.BtnDelete.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(desc.BtnGift.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(desc.BtnInfo.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(desc.Icon.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(desc.BtnChat.gameObject).onPointerClick += OpenChatPanel;
            UGUIClickHandler.Get(desc.BtnDelete.gameObject).onPointerClick += DeletaFriend;
            UGUIClickHandler.Get(desc.BtnGift.gameObject).onPointerClick += SendGiftsToFriends;
            UGUIClickHandler.Get(desc.BtnInfo.gameObject).onPointerClick += OpenFriendInfoView;
            UGUIClickHandler.Get(desc.Icon.gameObject).onPointerClick += OnClickFriendHead;
            UIDescInfo friendUID = trans.gameObject.GetComponent<UIDescInfo>();
            if (null == friendUID)
            {
                friendUID = trans.gameObject.AddComponent<UIDescInfo>();
            }
            // Every button object on the row is mapped to this friend's uid. Reused rows are
            // overwritten with the new uid, so the shared handlers always resolve the friend the
            // row shows now.
            if (!mDicItem2UID.ContainsKey(desc.BtnChat.gameObject))
            {
                mDicItem2UID.Add(desc.BtnChat.gameObject, friendInfo.uid);
            }
            mDicItem2UID[desc.BtnChat.gameObject] = friendInfo.uid;
            if (!mDicItem2UID.ContainsKey(desc.BtnDelete.gameObject))
            {
                mDicItem2UID.Add(desc.BtnDelete.gameObject, friendInfo.uid);
            }
            mDicItem2UID[desc.BtnDelete.gameObject] = friendInfo.uid;
            if (!mDicItem2UID.ContainsKey(desc.BtnGift.gameObject))
            {
                mDicItem2UID.Add(desc.BtnGift.gameObject, friendInfo.uid);
            }
            mDicItem2UID[desc.BtnGift.gameObject] = friendInfo.uid;
            if (!mDicItem2UID.ContainsKey(desc.BtnInfo.gameObject))
            {
                mDicItem2UID.Add(desc.BtnInfo.gameObject, friendInfo.uid);
            }
            mDicItem2UID[desc.BtnInfo.gameObject] = friendInfo.uid;
            if (!mDicItem2UID.ContainsKey(desc.Icon.gameObject))
            {
                mDicItem2UID.Add(desc.Icon.gameObject, friendInfo.uid);
            }
            mDicItem2UID[desc.Icon.gameObject] = friendInfo.uid;
        }

        /// <summary>
        /// 设置段位数据
        /// </summary>
        /// <param name="data"></param>
        private void SetRankData(FriendListItemDesc desc, PbRoleIconInfo data)
        {
            //获得段位信息
            desc.RankName.AddLansChangeListenerAndInvoke((text) =>
            {
                // Starts with text id 63094 as the fallback. If rank data exists for rank_level,
                // the rank icon is shown, the name moves to x 235 and the division name is used.
                // Otherwise the icon is hidden and the name sits at x 170.
                string rankDes = ExtensionMethods.GetStringById(63094);
                TBL.X_Rank.Data.Values rankValue = UIGlobalFunction.Instance.GetRankData(data.rank_level);
                if (null != rankValue)
                {
                    desc.RankIcon.sprite = UIGlobalFunction.Instance.GetDivitionIcon(rankValue.icon);
                    desc.RankIcon.gameObject.SetActive2(true);
                    desc.RankName.transform.SetAnchoridPositionX(235);
                    rankDes = UIGlobalFunction.Instance.GetDivitionName(data.rank_level);
                }
                else
                {
                    desc.RankName.transform.SetAnchoridPositionX(170);
                    desc.RankIcon.gameObject.SetActive2(false);
                }
                text.SetText(rankDes);
            });
        }

        /// <summary>
        /// 设置屏蔽列表数据
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="index"></param>
        private void SetBlackListItemData(Transform trans, int index)
        {
            // Fills only the icon, level and name. No click handlers or uid mappings are set for
            // blacklist rows.
            FriendListItemDesc desc = trans.GetComponent<FriendListItemDesc>();
            PbRoleIconInfo blockedInfo = mBlackList[index];

            desc.Icon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int)blockedInfo.image_id);
            desc.Level.SetText(blockedInfo.level);
            desc.Name.SetText(blockedInfo.name);
        }

        /// <summary>
        /// 不屏蔽此人
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool CancelShield(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            return false;
        }

        /// <summary>
        /// 打开聊天面板
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OpenChatPanel(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // If the clicked object has a uid, it is stored and sent as a long with the
            // "PANEL_CHAT_JUMP_FROM_FRIEND" command. An unmapped object does nothing. Either way
            // the click is reported as handled.
            if (mDicItem2UID.ContainsKey(obj))
            {
                ulong curId = mDicItem2UID[obj];
                mCurOperatHeroUid = curId;
                PanelEvents.notifier.DispatchCmdLong("PANEL_CHAT_JUMP_FROM_FRIEND", (long)curId);
            }
            return true;
        }

        /// <summary>
        /// 删除好友
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool DeletaFriend(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Does not remove the friend directly. It stores the uid and opens a confirm dialog
            // whose button callback is DeleteFriend.
            if (mDicItem2UID.ContainsKey(obj))
            {
                ulong curId = mDicItem2UID[obj];
                mCurOperatHeroUid = curId;

                string name = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetRoleDetailsByUid(curId).name;
                // An empty name falls back to the uid as a string, which then fills the {0} slot
                // of text id 374.
                name = string.IsNullOrEmpty(name) ? curId.ToString() : name;
                string content = string.Format(ExtensionMethods.GetStringById(374), name);
                string okText = ExtensionMethods.GetStringById(375);
                string cancelText = ExtensionMethods.GetStringById(43);
                PanelTipsWithBtn panelTips = UIPanelManager.ShowTipsWithBtn(content, okText, cancelText);
                if (panelTips != null)
                {
                    panelTips.BtnCallback = DeleteFriend;
                }
            }
            return true;
        }

        /// <summary>
        /// 好友面板删除好友
        /// </summary>
        private void DeleteFriend()
        {
            // Reads mCurOperatHeroUid again after the dialog. If PlayerInfo no longer has details
            // for that uid, nothing is sent. Otherwise SendAddFriendCmd is called with true as its
            // second argument.
            DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            PbRoleIconInfo sendInfo = playerInfo.GetRoleDetailsByUid(mCurOperatHeroUid);
            if (sendInfo != null)
            {
                SimpleSingleton<GlobalFunction>.Instance.SendAddFriendCmd(sendInfo, true);
            }
        }

        /// <summary>
        /// 赠送礼物
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool SendGiftsToFriends(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Records the clicked uid and then always shows text id 2200, whether or not the
            // object was mapped.
            if (mDicItem2UID.ContainsKey(obj))
            {
                ulong curId = mDicItem2UID[obj];
                mCurOperatHeroUid = curId;
            }
            UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(2200));
            return true;
        }

        /// <summary>
        /// 打开好友详情界面
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OpenFriendInfoView(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Behaves the same as the gift button: it stores the uid and shows text id 2200.
            if (mDicItem2UID.ContainsKey(obj))
            {
                ulong curId = mDicItem2UID[obj];
                mCurOperatHeroUid = curId;
            }
            UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(2200));
            return true;
        }

        /// <summary>
        /// 打开等于列表界面
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OpenApList(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Runs only while the request overlay is hidden, so clicking again while it is open
            // does nothing. mSubViewType is set before ShowApListView because that method returns
            // early for any other view type.
            if (mApListView != null && mApListView.activeSelf == false)
            {
                mApContainer.SetActive2(true);
                UIPanelManager.ShowComponentGameObject(mApListView);
                mSubViewType = SubViewType.ApListView;
                ShowApListView();
                mToggleReceive.isOn = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.reject_friend;
            }
            return true;
        }

        /// <summary>
        /// 显示公共申请列表界面
        /// </summary>
        public void ShowApListView()
        {
            // Also called from ShowListView for refreshes. It always re-reads the invitations, but
            // draws only when the request overlay is the current view. A null list returns without
            // changing anything on screen.
            mInvitationList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetInvitationInfo();
            if (null == mInvitationList)
                return;

            if (mSubViewType != SubViewType.ApListView)
            {
                return;
            }
            // With no requests the empty note is shown and the list hidden. Otherwise MultplyItem
            // is given the count and fills each row through SetApListItem.
            if (mInvitationList.Count <= 0)
            {
                mApListEmptyObj.SetActive2(true);
                mApListContainer.SetActive2(false);
            }
            else
            {
                mApListEmptyObj.SetActive2(false);
                mApListContainer.SetActive2(true);
                MultplyItem mMultplyItem = mParentObj.GetChildUIScript<MultplyItem>("ApList/Bg/List/Container");
                if (null != mMultplyItem)
                {
                    mMultplyItem.SetAndExeOnInit(mInvitationList.Count, SetApListItem);
                }
            }
        }

        /// <summary>
        /// 设置等于列表物体数据
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="index"></param>
        private void SetApListItem(Transform trans, int index)
        {
            // Fills one request row from mInvitationList at this index, and returns early for a
            // null entry.
            FriendListItemDesc desc = trans.GetComponent<FriendListItemDesc>();
            PbRoleIconInfo inviterInfo = mInvitationList[index];
            if (inviterInfo == null)
                return;

            desc.Level.SetText(inviterInfo.level);
            desc.Name.SetText(inviterInfo.name);
            // Rich-text template with two colored parts. Texts 398 and 64 fill the first part and
            // text 30033 fills the second, so the line is the same for every row and is not built
            // from inviterInfo.
            string descStr = "<Color=#91AEB2FF>{0}{1} </Color><Color=#FFFFFFFF>{2}</Color>";
            string profession = ExtensionMethods.GetStringById(398);
            descStr = string.Format(descStr, profession, ExtensionMethods.GetStringById(64), ExtensionMethods.GetStringById(30033));
            desc.Desc.SetText(descStr);
            desc.Icon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int)inviterInfo.image_id);
            ExtensionMethods.SetTextById(desc.BtnAgreeText, 394);
            ExtensionMethods.SetTextById(desc.BtnDefendText, 393);

            // The accept button, the reject button and the icon are mapped to the inviter's uid,
            // which the three handlers below look up.
            if (!mDicItem2UID.ContainsKey(desc.BtnAgree.gameObject))
            {
                mDicItem2UID.Add(desc.BtnAgree.gameObject, inviterInfo.uid);
            }
            mDicItem2UID[desc.BtnAgree.gameObject] = inviterInfo.uid;
            if (!mDicItem2UID.ContainsKey(desc.BtnDelete.gameObject))
            {
                mDicItem2UID.Add(desc.BtnDelete.gameObject, inviterInfo.uid);
            }
            mDicItem2UID[desc.BtnDelete.gameObject] = inviterInfo.uid;
            if (!mDicItem2UID.ContainsKey(desc.Icon.gameObject))
            {
                mDicItem2UID.Add(desc.Icon.gameObject, inviterInfo.uid);
            }
            mDicItem2UID[desc.Icon.gameObject] = inviterInfo.uid;



            // Removes the earlier handlers from the two buttons before adding new ones, because
            // request rows are reused between refreshes.
            UGUIClickHandler.Get(desc.BtnAgree.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(desc.BtnDelete.gameObject).RemoveAllHandler(true);

            UGUIClickHandler.Get(desc.BtnAgree.gameObject).onPointerClick += AgreeAddFriend;
            UGUIClickHandler.Get(desc.BtnDelete.gameObject).onPointerClick += RefuseAddFriend;
            UGUIClickHandler.Get(desc.Icon.gameObject).onPointerClick += PlayerDetails;
        }

        /// <summary>
        /// ok
        /// 同意加为好友
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool AgreeAddFriend(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Sends a ConfirmFriendReq with only friend_uid set, which accepts the request. If the
            // snapshot held one request or fewer, the overlay is closed because nothing would be
            // left in it. With 3 requests it stays open, and the rows change only on a later
            // ShowApListView.
            if (mDicItem2UID.ContainsKey(obj))
            {
                ulong curId = mDicItem2UID[obj];

                //发消息
                ConfirmFriendReq agreeData = new ConfirmFriendReq();
                agreeData.friend_uid = curId;
                NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.CONFIRM_FRIEND_REQ, E_NetZoneCmd.CONFIRM_FRIEND_RSP, agreeData);
                if (mInvitationList.Count <= 1)
                {
                    CloseApLiseView();
                }
            }
            return true;
        }

        /// <summary>
        /// ok
        /// 拒绝加为好友
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool RefuseAddFriend(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Sends the same request type with is_reject set and the player's own name in
            // from_name. It closes the overlay with the same one-or-fewer rule used for accepting.
            if (mDicItem2UID.ContainsKey(obj))
            {
                ulong curId = mDicItem2UID[obj];
                UIDescInfo friendUID = obj.transform.parent.GetComponent<UIDescInfo>();
                ConfirmFriendReq refuseData = new ConfirmFriendReq();
                refuseData.is_reject = true;
                refuseData.friend_uid = curId;
                refuseData.from_name = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerName();
                NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.CONFIRM_FRIEND_REQ, E_NetZoneCmd.CONFIRM_FRIEND_RSP, refuseData);
                if (mInvitationList.Count <= 1)
                {
                    CloseApLiseView();
                }
            }
            return true;
        }

        /// <summary>
        /// 是打开玩家详情界面
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool PlayerDetails(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Looks up the uid mapped to the clicked icon with the indexer and asks for that
            // player's info through SendGetOtherInfo.
            ulong curId = mDicItem2UID[obj];
            SimpleSingleton<GlobalFunction>.Instance.SendGetOtherInfo(curId);
            return true;
        }

        /// <summary>
        /// 打开黑名单界面
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OpenBlackList(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // The overlay is shown before the list is read. If PlayerInfo returns null, it stays
            // open with its previous contents and the handler returns false.
            UIPanelManager.ShowComponentGameObject(mBlackListView);
            mSubViewType = SubViewType.BlackListView;
            mBlackList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetBlackListInfo();
            if (null == mBlackList)
                return false;

            // An empty list shows the empty note. Otherwise the cached MultplyItem fills one row
            // per blocked player.
            if (mBlackList.Count == 0)
            {
                mBlackListEmptyObj.SetActive2(true);
                mBlackListContainer.SetActive2(false);
            }
            else
            {
                mBlackListEmptyObj.SetActive2(false);
                mBlackListContainer.SetActive2(true);
                if (null != mMultplyBlackList)
                {
                    mMultplyBlackList.SetAndExeOnInit(mBlackList.Count, SetBlackListItemData);
                }
            }
            return true;
        }

        /// <summary>
        /// 打开亲密度界面
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OpenIntimacy(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Only shows the view. Its text was set once in InitComponentText.
            mIntimacyView.SetActive2(true);
            mSubViewType = SubViewType.IntimacyView;
            return true;
        }

        /// <summary>
        /// 关闭等于列表界面
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool CloseApLiseView(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Click-handler version. Hides the overlay and its background and returns mSubViewType
            // to the friend list, so later ShowApListView calls stop drawing.
            UIPanelManager.HideComponentGameObject(mApListView);
            mApContainer.SetActive2(false);
            mSubViewType = SubViewType.FriendsListView;
            return true;
        }

        /// <summary>
        /// 关闭等于列表界面
        /// </summary>
        /// <returns></returns>
        private bool CloseApLiseView()
        {
            // Parameterless version used by the accept and reject handlers. It does the same work
            // as the click version.
            UIPanelManager.HideComponentGameObject(mApListView);
            mApContainer.SetActive2(false);
            mSubViewType = SubViewType.FriendsListView;
            return true;
        }

        /// <summary>
        /// 是否接收等于开关改变
        /// </summary>
        /// <param name="value"></param>
        private void ReceiveApToggleChanged(bool value)
        {
            // Sends forbid_search set to the new toggle value through NetworkManager.SendCmd,
            // without the response command that the request confirmation passes.
            SetInvisibleBySearchReq packet = new SetInvisibleBySearchReq();
            packet.forbid_search = value;
            SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.SET_INVISIBLE_BY_SEARCH_REQ, packet);

        }

        /// <summary>
        /// 关闭详情界面
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool CloseDetailView(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            return true;
        }

        /// <summary>
        /// 关闭亲密度界面
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool CloseIntimacyView(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Hides the intimacy view and returns mSubViewType to the friend list.
            mIntimacyView.gameObject.SetActive2(false);
            mSubViewType = SubViewType.FriendsListView;
            return true;
        }

        /// <summary>
        /// 关闭黑名单界面
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool CloseBlackListView(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Hides the blacklist overlay and returns mSubViewType to the friend list.
            UIPanelManager.HideComponentGameObject(mBlackListView);
            mSubViewType = SubViewType.FriendsListView;
            return true;
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        private void ResetData()
        {
            // Closes every overlay and clears the stored uid. It also hides the request list's
            // empty note and container, so the next ShowApListView decides which of the two to
            // show.
            mCurOperatHeroUid = 0;
            mSubViewType = SubViewType.FriendsListView;
            UIPanelManager.HideComponentGameObject(mApListView);
            mApListEmptyObj.SetActive2(false);
            mApListContainer.SetActive2(false);
            mApContainer.SetActive2(false);

            mIntimacyView.SetActive2(false);
            UIPanelManager.HideComponentGameObject(mBlackListView);
        }

        /// <summary>
        /// 显示公共好友列表界面
        /// </summary>
        public void ShowListView()
        {
            // Public refresh entry. It redraws the friend list and then the request list, but the
            // request list only while its overlay is active.
            UpdateFriendsView();
            if (mApListView.activeSelf)
            {
                ShowApListView();
            }
        }

        /// <summary>
        /// OK
        /// 隐藏时调用的
        /// </summary>
        public override void OnHide()
        {
            // The base hide logic runs first, and then the sub-page root is turned off.
            base.OnHide();
            RootObj.SetActive2(false);
        }

        public override void OnDestroy()
        {
            // Removes the handlers from the fixed buttons, including any up/down handlers on four
            // of them, and the toggle listeners, before the references are cleared below.
            UGUIClickHandler.Get(mBtnApList).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnBlackList).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnIntimacy).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnCloseApList).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnCloseIntimacyView).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnCloseBlackList).RemoveAllHandler(true);
            UGUIUpDownHandler.Get(mBtnApList).RemoveAllHandler(true);
            UGUIUpDownHandler.Get(mBtnBlackList).RemoveAllHandler(true);
            UGUIUpDownHandler.Get(mBtnIntimacy).RemoveAllHandler(true);
            UGUIUpDownHandler.Get(mBtnCloseApList).RemoveAllHandler(true);
            mToggleReceive.onValueChanged.RemoveAllListeners();
            // Row buttons were bound in SetFriendItemData and SetApListItem, so their handlers are
            // removed through the keys of the uid map. Keys that Unity has destroyed compare equal
            // to null and are skipped.
            List<KeyValuePair<GameObject, ulong>> btns = mDicItem2UID.GetList();
            for (int i = 0; i < btns.Count; i++)
            {
                KeyValuePair<GameObject, ulong> curBtn = btns[i];
                if (null != curBtn.Key)
                    UGUIClickHandler.Get(curBtn.Key).RemoveAllHandler(true);
            }

            // Only references are cleared here. Disposal itself stays in Dispose.
            mListContainer = null;
            mFriendItemCreator = null;
            mBtnApList = null;
            mBtnBlackList = null;
            mBtnIntimacy = null;
            mBtnApListRedPoint = null;
            mApListView = null;
            mApLiseTopNote = null;
            mApListEmptyObj = null;
            mApListContainer = null;
            mToggleReceive = null;
            mToggleReceiveText = null;
            mApListEmptyNote = null;
            mApContainer = null;
            mBtnCloseApList = null;
            mPlayerDetailDescText = null;
            mIntimacyDescText = null;
            mIntimacyViewTopText = null;
            mIntimacyView = null;
            mBtnCloseIntimacyView = null;
            mBlackListView = null;
            mBlackListTopNote = null;
            mBlackListEmptyObj = null;
            mBlackListContainer = null;
            mBlackListEmptyNote = null;
            mBtnCloseBlackList = null;
            mMultplyBlackList = null;

            mFriendsList = null;
            mInvitationList = null;
            mBlackList = null;
            mDicItem2UID = null;
            mParentObj = null;
        }

        public override void UpdateRedPointer()
        {
            // The friend tab's red dot follows HaveNewMsg, so it shows for pending invitations or
            // any unread friend chat.
            bool showRedPointer = HaveNewMsg();
            mBtnRedPointer.SetActive2(showRedPointer);
        }

        public override void Update()
        {
            // Adds nothing per frame beyond the base class.
            base.Update();
        }

        /// <summary>
        /// 点击头像打开玩家信息界面
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OnClickFriendHead(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Looks up the uid mapped to the clicked head icon with the indexer and requests that
            // player's info through SendGetOtherInfo.
            ulong roleId = mDicItem2UID[obj];
            SimpleSingleton<GlobalFunction>.Instance.SendGetOtherInfo(roleId);
            return true;
        }
    }
}
