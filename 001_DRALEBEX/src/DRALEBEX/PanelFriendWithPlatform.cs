/*
 * Shows the player's platform friends in a scrolling list, along with an intimacy popup and a
 * player-detail popup. Init finds the child objects under RootObj and under the parent panel root,
 * then wires the popup open and close buttons. OnShow resets the sub-view state, closes both
 * popups and rebuilds the list from DataManager's platform friend data. The scroller calls
 * SetFriendItemData for each row and data index; that method fills the row and maps each clickable
 * child of the row to the friend's uid in mDicItem2UID, and the click handlers read that map to
 * learn which friend was acted on. OnDestroy unhooks handlers from every mapped object, while
 * Dispose releases the references through TryDispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using TBL;
using proto;
using X_Rank = TBL.X_Rank;


namespace DRALEBEX
{
    /// <summary>
    /// Sub-page of the friends panel: RootObj is this page's own object, while mParentObj is the
    /// wider panel root that holds the intimacy popup.
    /// </summary>
    public class PanelFriendWithPlatform : BasePanelSubPageView
    {
        //////////////////////
        //FriendView
        private int mSubViewType;                                           //当前子界面类型 0代表好友列表1代表体力领取2代表点赞3黑名单

        private GameObject mListContainer;                                  //好友List容器
        /// <summary>
        /// Found on "ViewZone"; CreateScroll builds the rows and hands each row with its data index
        /// to SetFriendItemData.
        /// </summary>
        private UIScroller mFriendItemCreator;                              //用于创建好友Item的滚动List
        private GameObject mBtnIntimacy;                                    //亲密度按钮
        private Text mPlayerDetailDescText;                                 //点击好友详细说明Text
        private GameObject mPlayerDetailView;                               //点击好友详细说明界面容器
        private GameObject mBtnCloseDetailView;                             //关闭好友详细说明按钮
        private Text mIntimacyDescText;                                     //亲密度说明Text
        private Text mIntimacyViewTopText;                                  //亲密度界面顶部说明Text
        private GameObject mIntimacyView;                                   //亲密度界面
        private GameObject mBtnCloseIntimacyView;                           //亲密度关闭按钮

        private List<PbRoleIconInfo> mFriendsList;                          //好友数据列表
        private PanelFriendsView mParentView;                               //父界面  
        /// <summary>
        /// Keys are the chat, gift and info buttons and the head icon of each row. Rows are
        /// rebound, so a key's value is overwritten on each binding and holds the uid of the friend
        /// the row last showed.
        /// </summary>
        private XDictionary<GameObject, ulong> mDicItem2UID = new XDictionary<GameObject, ulong>();  //可点击物体对应玩家UID
        /// <summary>
        /// Caches each row's BtnStateController so GetComponent runs once per row object; it is
        /// cleared whenever the list is rebuilt.
        /// </summary>
        private XDictionary<Transform, BtnStateController> mDicBtnToStateController = new XDictionary<Transform, BtnStateController>();//Item的Transform对应的Btn状态URL 
        /// <summary>
        /// Written by the chat, gift and info click handlers and reset to 0 by ResetData on every
        /// show.
        /// </summary>
        private ulong mCurOperatHeroUid;                                    //当前操作的玩家的UID
        private GameObject mParentObj;                                      //父物体Obj

        /// <summary>
        /// Makes Dispose run only once; a second call returns at once.
        /// </summary>
        private bool mDisposed;

        //子界面类型
        private class SubViewType
        {
            public const int FriendsListView = 0;                           //好友列表界面
            public const int ApListView = 1;                                //体力获得界面
            public const int IntimacyView = 2;                              //密友亲密界面
            public const int BlackListView = 3;                             //黑名单界面
        }


        /// <summary>
        /// 使用平台方需求的面板用此构造函数
        /// </summary>
        /// <param name="panelRoot"></param>
        /// <param name="obj"></param>
        public PanelFriendWithPlatform(GameObject panelRoot, GameObject obj, PanelFriendsView parentView)
        {
            // Both roots must be assigned before Init, because Init looks up children under
            // RootObj and under mParentObj.
            RootObj = obj;
            mParentObj = panelRoot;
            mParentView = parentView;
            Init();
        }

        public override void Dispose()
        {
            // A repeat call returns here, so no reference is released twice.
            if (mDisposed)
                return;

            mDisposed = true;

            mListContainer = mListContainer.TryDispose();                                       
            mFriendItemCreator = mFriendItemCreator.TryDispose();                               
            mBtnIntimacy = mBtnIntimacy.TryDispose();                                  
            mFriendItemCreator = mFriendItemCreator.TryDispose();                              
            mPlayerDetailDescText = mPlayerDetailDescText.TryDispose();                                
            mPlayerDetailView = mPlayerDetailView.TryDispose();                               
            mBtnCloseDetailView = mBtnCloseDetailView.TryDispose();                          
            mIntimacyDescText = mIntimacyDescText.TryDispose();                            
            mIntimacyViewTopText = mIntimacyViewTopText.TryDispose();                                   
            mIntimacyView = mIntimacyView.TryDispose();                    
            mBtnCloseIntimacyView = mBtnCloseIntimacyView.TryDispose();                     

            mFriendsList = mFriendsList.TryDispose();    
            mDicItem2UID = mDicItem2UID.TryDispose();             
            mParentObj = mParentObj.TryDispose();
            mDicBtnToStateController = mDicBtnToStateController.TryDispose();   
        }

        public override  void Init()
        {
            //界面1的初始化
            mListContainer = RootObj.FindChildObj("ViewZone/Container");
            mBtnIntimacy = RootObj.FindChildObj("BtnIntimacy");
            mFriendItemCreator = RootObj.GetChildUIScript<UIScroller>("ViewZone");
            mPlayerDetailView = RootObj.FindChildObj("PlayerDetails");
            mPlayerDetailDescText = RootObj.GetChildUIScript<Text>("PlayerDetails/Text");
            mBtnCloseDetailView = RootObj.FindChildObj("PlayerDetails/BtnClose");

            // The intimacy popup is looked up under the parent panel root, not under RootObj, so
            // it sits outside this page's object.
            mIntimacyView = mParentObj.FindChildObj("IntimacyView");
            mIntimacyDescText = mParentObj.GetChildUIScript<Text>("IntimacyView/Text");
            mBtnCloseIntimacyView = mParentObj.FindChildObj("IntimacyView/Top/BtnClose");
            mIntimacyViewTopText = mParentObj.GetChildUIScript<Text>("IntimacyView/Top/Note");
            // Events are wired after every lookup, because the handlers attach to the objects
            // found above.
            InitEvent();
            InitComponentText();
          
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnIntimacy).onPointerClick += OpenIntimacy;
            UGUIClickHandler.Get(mBtnCloseDetailView).onPointerClick += CloseDetailView;
            UGUIClickHandler.Get(mBtnCloseIntimacyView).onPointerClick += CloseIntimacyView;

        }

        private void InitComponentText()
        {
            // Sets the intimacy button label and the popup header from the same text id, 148.
            mBtnIntimacy.GetChildUIScript<Text>("Text").SetTextById(148);                                    
            mIntimacyViewTopText.SetTextById(148);   
            mIntimacyDescText.SetTextById(150);

        }

        public override void OnShow()
        {
            // ResetData runs before the page is shown, so both popups are closed and the stored
            // uid is cleared first.
            ResetData();
            base.OnShow();
            // The page object is switched on before UpdateFriendsView, because that method builds
            // the list only while RootObj is active.
            if (null != RootObj && !RootObj.activeSelf)
                RootObj.SetActive2(true);
            UpdateFriendsView();//更新平台好友界面          
        }

        private void UpdateFriendsView()
        {
            // While the page object is inactive nothing is rebuilt, so ShowListView has no effect
            // then.
            if (RootObj.activeSelf)
                ShowFriendsList();
        }

        private void ShowFriendsList()     //展示好友List
        {
            //***********获取平台好友数据
            mFriendsList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlatFriendsInfo();
            if (null == mFriendsList)//没有数据
                return;

            //********************初始化mDicBtnToStateController
            mDicBtnToStateController.Clear();
            mDicItem2UID.Clear();
            if (null != mFriendItemCreator && null != mFriendsList)//好友界面
                mFriendItemCreator.CreateScroll(mFriendsList.Count, 10, SetFriendItemData);

            if (RootObj.activeSelf)                         //更新提示
                mParentView.SetNoFriendNote(mFriendsList.Count <= 0);
        }

        /// <summary>
        /// Binds one scroller row to mFriendsList[index]: it fills the visuals, sets the button
        /// state, replaces the click handlers and records the friend's uid on each clickable part
        /// of the row.
        /// </summary>
        private void SetFriendItemData(UIScrollIndex tranItem, int index)  //设置好友Item界面数据
        {
            Transform tran = tranItem.transform;
            //********************获取当前item的数据
            PbRoleIconInfo friendData = mFriendsList[index];
            if (null == friendData)
                return;
            //*******************初始化dicItemToBtnState
            if (!mDicBtnToStateController.ContainsKey(tran))
            {
                BtnStateController btnState = tran.GetComponent<BtnStateController>();
                mDicBtnToStateController.Add(tran, btnState);
            }

            //********************设置UI数据显示
            AccountFriendInfo accountFriendInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlatUIDInfo(friendData.uid);
            FriendListItemDesc friendItemUI = tran.GetComponent<FriendListItemDesc>();
            friendItemUI.Icon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int)friendData.image_id);
            friendItemUI.Level.SetText(friendData.level);
            switch (accountFriendInfo.account_type)//昵称
            {

                // For tourist accounts this method does not write the Name text at all.
                case (int)EAccountType.AT_TOURIST:
                    break;//游客类型桌面显示名称后面不显示平台昵称
                default:
                    // The shown name is the game name with the platform name in brackets, for
                    // example "Hero" and "abc" give "Hero (abc)", and GetEffectiveStr is applied
                    // to it against the Name text component.
                    friendItemUI.Name.SetText(UIGlobalFunction.Instance.GetEffectiveStr(friendItemUI.Name, friendData.name + " (" + accountFriendInfo.account_name + ")"));
                    break;
            }
            SetRankData(friendItemUI, friendData);
            //红点
            uint msgCount = SimpleSingleton<ChatModel>.Instance.GetUnReadMsgCnt(EChatType.E_CHAT_TYPE_FRIEND, friendData.uid);
            friendItemUI.BtnChatRedPointer.SetActive2((0 != msgCount));
            // Every row starts in the PRESSED state; only the offline branch below moves it to
            // NORMAL.
            mDicBtnToStateController[tran].SetState(BtnStateController.E_BtnState.PRESSED);//将按钮一律设置为可使用状态

            // The team-match check comes first, so a friend who is matching gets text 163 even if
            // is_online is also true.
            if (friendData.cur_action == (uint)EUserAction.E_USER_ACTION_TEAM_MATCH)//在线且在组队中
                friendItemUI.LastOnLineTime.SetText(ExtensionMethods.GetStringById(163));
            else if (friendData.is_online)
            {
                friendItemUI.LastOnLineTime.SetText(ExtensionMethods.GetStringById(144));
                GrayUtils.SetImageGrayForMask(friendItemUI.Icon,false);
            }
            else //离线
            {
                // The last-online timestamp is cast to int before TimeUtil formats it.
                string lastLoginTime = TimeUtil.LastLoginString((int)friendData.last_online_time);//返回离线时间=当前时间-离线时间戳
                friendItemUI.LastOnLineNote.SetTextById(145);
                friendItemUI.LastOnLineTime.SetText(lastLoginTime);
                GrayUtils.SetImageGrayForMask(friendItemUI.Icon, true);
                mDicBtnToStateController[tran].SetState(BtnStateController.E_BtnState.NORMAL);
            }


            //按钮响应数据存储
            UGUIClickHandler.Get(friendItemUI.BtnChat.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(friendItemUI.BtnGift.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(friendItemUI.BtnInfo.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(friendItemUI.Icon.gameObject).RemoveAllHandler(true);


            //赋值
            UGUIClickHandler.Get(friendItemUI.BtnChat.gameObject).onPointerClick += OpenChatPanel;
            UGUIClickHandler.Get(friendItemUI.BtnGift.gameObject).onPointerClick += SendGiftsToFriends;
            UGUIClickHandler.Get(friendItemUI.BtnInfo.gameObject).onPointerClick += OpenFriendInfoView;
            UGUIClickHandler.Get(friendItemUI.Icon.gameObject).onPointerClick += OnClickFriendHead;
            // Makes sure each row carries a UIDescInfo component and adds one when it is missing.
            UIDescInfo des = tran.gameObject.GetComponent<UIDescInfo>();
            if (null == des)
            {
                des = tran.gameObject.AddComponent<UIDescInfo>();
            }



            //对应的存入玩家ID
            if (!mDicItem2UID.ContainsKey(friendItemUI.BtnChat.gameObject))
                mDicItem2UID.Add(friendItemUI.BtnChat.gameObject, friendData.uid);
            mDicItem2UID[friendItemUI.BtnChat.gameObject] = friendData.uid;

            if (!mDicItem2UID.ContainsKey(friendItemUI.BtnGift.gameObject))
                mDicItem2UID.Add(friendItemUI.BtnGift.gameObject, friendData.uid);
            mDicItem2UID[friendItemUI.BtnGift.gameObject] = friendData.uid;

            if (!mDicItem2UID.ContainsKey(friendItemUI.BtnInfo.gameObject))
                mDicItem2UID.Add(friendItemUI.BtnInfo.gameObject, friendData.uid);
            mDicItem2UID[friendItemUI.BtnInfo.gameObject] = friendData.uid;

            if (!mDicItem2UID.ContainsKey(friendItemUI.Icon.gameObject))
                mDicItem2UID.Add(friendItemUI.Icon.gameObject, friendData.uid);
            mDicItem2UID[friendItemUI.Icon.gameObject] = friendData.uid;


        }

        /// <summary>
        /// Hands a callback for the rank text to AddLansChangeListenerAndInvoke on RankName; the
        /// callback captures data, so it always uses this friend's rank_level.
        /// </summary>
        private void SetRankData(FriendListItemDesc desc, PbRoleIconInfo data)
        {
            desc.RankName.AddLansChangeListenerAndInvoke((text) =>
            {
                X_Rank.Data.Values rankData;
                string rankName = ExtensionMethods.GetStringById(63094);//该玩家尚未获得段位
                rankData = UIGlobalFunction.Instance.GetRankData(data.rank_level);
                // With rank data the icon is shown and the name moves to x=235; without it the
                // icon is hidden and the name sits at x=170, in the space the icon would take.
                if (rankData != null)//已获得段位
                {
                    //获取段位Icon
                    desc.RankIcon.sprite = UIGlobalFunction.Instance.GetDivitionIcon(rankData.icon);
                    desc.RankIcon.gameObject.SetActive2(true);
                    desc.RankName.transform.SetAnchoridPositionX(235);
                    rankName = UIGlobalFunction.Instance.GetDivitionName(data.rank_level);
                }
                else//未获得段位
                {
                    desc.RankName.transform.SetAnchoridPositionX(170);
                    desc.RankIcon.gameObject.SetActive2(false);
                }
                text.SetText(rankName);
            });
        }

        /// <summary>
        /// Looks up the clicked button's uid and sends "PANEL_CHAT_JUMP_FROM_FRIEND" with the uid
        /// cast to long. An unmapped object sends nothing, but the handler still returns true.
        /// </summary>
        private bool OpenChatPanel(GameObject obj, PointerEventData data)
        {
            if (mDicItem2UID.ContainsKey(obj))
            {
                ulong heroUID = mDicItem2UID[obj];
                mCurOperatHeroUid = heroUID;
                PanelEvents.notifier.DispatchCmdLong("PANEL_CHAT_JUMP_FROM_FRIEND", (long)heroUID);
            }
            return true;
        }

        /// <summary>
        /// Records the uid when the object is mapped, then always shows the tip with text id 2200.
        /// </summary>
        private bool SendGiftsToFriends(GameObject obj, PointerEventData data)
        {
            if (mDicItem2UID.ContainsKey(obj))
            {
                ulong heroUID = mDicItem2UID[obj];
                mCurOperatHeroUid = heroUID;
            }
            UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(2200));
            return true;
        }

        /// <summary>
        /// Works like SendGiftsToFriends: it records the uid and shows the same tip with text id
        /// 2200.
        /// </summary>
        private bool OpenFriendInfoView(GameObject obj, PointerEventData data)
        {
            if (mDicItem2UID.ContainsKey(obj))
            {
                ulong heroUID = mDicItem2UID[obj];
                mCurOperatHeroUid = heroUID;
            }
            UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(2200));
            return true;
        }

        private bool PlayerDetails(GameObject obj, PointerEventData data)
        {
            mPlayerDetailView.gameObject.SetActive2(true);
            return true;
        }

        /// <summary>
        /// Opens the intimacy popup under the parent root and marks the sub-view type as intimacy.
        /// </summary>
        private bool OpenIntimacy(GameObject obj, PointerEventData data)
        {
            mIntimacyView.SetActive2(true);
            mSubViewType = SubViewType.IntimacyView;
            return true;
        }

        private bool CloseDetailView(GameObject obj, PointerEventData data)
        {
            mPlayerDetailView.gameObject.SetActive2(false);
            return true;
        }

        /// <summary>
        /// Hides the popup and sets the sub-view type back to the friend list.
        /// </summary>
        private bool CloseIntimacyView(GameObject obj, PointerEventData data)
        {
            mIntimacyView.gameObject.SetActive2(false);
            mSubViewType = SubViewType.FriendsListView;
            return true;
        }

        /// <summary>
        /// Called at the start of OnShow, so every showing starts with no selected friend and both
        /// popups hidden.
        /// </summary>
        private void ResetData()  //配置数据查询
        {
            mCurOperatHeroUid = 0;
            mSubViewType = SubViewType.FriendsListView;
            mPlayerDetailView.SetActive2(false);
            mIntimacyView.SetActive2(false);

        }

        /// <summary>
        /// Entry point for rebuilding the list from current data; it only takes effect while
        /// RootObj is active.
        /// </summary>
        public void ShowListView()
        {
            UpdateFriendsView();
        }

        public override void OnHide()
        {
            base.OnHide();
            RootObj.SetActive2(false);

        }

        /// <summary>
        /// Removes the handlers from the three fixed buttons and from every row object recorded in
        /// mDicItem2UID, then drops the references.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(mBtnIntimacy).RemoveAllHandler(true);                                
            UGUIClickHandler.Get(mBtnCloseDetailView).RemoveAllHandler(true);          
            UGUIClickHandler.Get(mBtnCloseIntimacyView).RemoveAllHandler(true);                   
            UGUIUpDownHandler.Get(mBtnIntimacy).RemoveAllHandler(true);
            // Handlers are removed by walking the key/value list from GetList; keys that compare
            // equal to null are skipped.
            List<KeyValuePair<GameObject, ulong>> tempClickables = mDicItem2UID.GetList();
            for (int i = 0; i < tempClickables.Count; i++)
            {
                KeyValuePair<GameObject, ulong> tmpItem = tempClickables[i];
                if (null != tmpItem.Key)
                {
                    UGUIClickHandler.Get(tmpItem.Key).RemoveAllHandler(true);
                }
            }
            mListContainer = null;
            mFriendItemCreator = null;
            mBtnIntimacy = null;
            mPlayerDetailDescText = null;
            mPlayerDetailView = null;
            mBtnCloseDetailView = null;
            mIntimacyDescText = null;
            mIntimacyViewTopText = null;
            mIntimacyView = null;
            mBtnCloseIntimacyView = null;
            mFriendsList = null;
            mDicItem2UID = null;
            mParentObj = null;

        }

        public override void UpdateRedPointer()
        {
        }

        public override void Update()
        {
            base.Update();
        }
        #region friendData 平台相关data获取思路 


        /// <summary>
        /// Indexes the map directly, without a ContainsKey check, then asks GlobalFunction to
        /// request that player's info by uid.
        /// </summary>
        private bool OnClickFriendHead(GameObject obj, PointerEventData data)
        {
            ulong heroUID = mDicItem2UID[obj];

            SimpleSingleton<GlobalFunction>.Instance.SendGetOtherInfo(heroUID);

            return true;
        }
        #endregion
    }
}
