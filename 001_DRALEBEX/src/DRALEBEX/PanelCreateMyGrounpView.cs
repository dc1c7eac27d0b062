/*
 * Drives the team-forming screen. The left side shows the player's team seats, the team chat and
 * the start button, and the right side lists friends with their online state and an invite button.
 * OnShow sets global state, fills the seats from DataManager's MyTeamMembers, asks the server for
 * social data and starts two timer handlers: one polls the friends' online state and one counts
 * down per-friend invite cooldowns, and OnHide and RemoveEvents stop both. Click handlers on list
 * rows find their player through mDicItem2UID, which maps each button or icon object to a uid. The
 * public AddMsg, UpdateView, UpdateTeamItems and OnMatchRsp let other code feed in chat messages,
 * refreshed data and match results, and Init must run before InitEvent and OnShow because both use
 * the components it looks up.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using proto;
using ProtoBuf;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    public class PanelCreateMyGrounpView : BasePanelAdapter
    {

        /// <summary>
        /// Page index constants, 0 for the friends page and 1 for the team page.
        /// </summary>
        private class CurPageState
        {
            public const int Friends = 0;
            public const int Team = 1;
        }

        /// <summary>
        /// Recomputed on every UpdateTeamItems call: it is cleared first and then set by
        /// SetMyTeamItem when another seated member's cur_action is GameEndEnter; while it is true
        /// the start button is grayed and has no handler.
        /// </summary>
        bool isjiesuan = false;
        ///////////////////////////////////////////////////////////
        // 成员区

        private List<Transform> mListMyTeamer = new List<Transform>();
        /// <summary>
        /// Container that creates one seat item per allowed team member; its items are collected
        /// into mListMyTeamer through SetMyTeamItem.
        /// </summary>
        private MultplyItem mMultplyItemMyTeam;

        private GameObject mBtnStartMatch;
        private GameObject mBtnStartMatchDisable;
        private Text mModeText;
        private RectTransform mModeNameBgRect;
        private Text mBtnStartMatchText;
        /// <summary>
        /// Sprite for an empty seat, taken lazily from the first seat's BtnChat sprite so every
        /// empty seat can be reset to it.
        /// </summary>
        private Sprite mUnActiveIcon;

        /// <summary>
        /// Invite cooldown in seconds per friend uid; an entry is added at 10 when an invite goes
        /// out and is counted down once per second by UpdateInvitaFriendCD.
        /// </summary>
        private XDictionary<ulong, int> mInvitateCd = new XDictionary<ulong, int>();
        /// <summary>
        /// Carries fractional seconds between timer calls so the cooldown drops by exactly one per
        /// accumulated second.
        /// </summary>
        private float mInvitateCdTimeHelper = 0f;

        private Text mFriendsListTitle;
        private UIScroller mMultplyItemFriends;

        private InputField mInputField;
        private Text mTextInputTips;
        private UGUIScrollPanelV mShowMsgScroll;
        private GameObject mReadyInput;

        private RectTransform mMsgScrollBackground;
        private RectTransform mMsgArea;

        /// <summary>
        /// Snapshot of the friend list that row index positions refer to; replaced on every
        /// ShowFriendsList call.
        /// </summary>
        private List<PbRoleIconInfo> mFriendsList = new List<PbRoleIconInfo>();

        //玩家信息以及在线状态 
        private bool isTeamLeader = false;
        /// <summary>
        /// Seconds left until the next online-state poll; starting at 0 makes the first
        /// GetPlayerOnLineInfo call send at once.
        /// </summary>
        private float updateTime = 0f;

        /// <summary>
        /// Set in OnShow from the current game mode; when true, inviting also requires the friend
        /// to pass the rank-game check.
        /// </summary>
        bool isRankGameMode = false;
        /// <summary>
        /// Maps each clickable row object (invite button, friend head icon, seat delete button) to
        /// the uid it acts on, so shared handlers know which player was clicked.
        /// </summary>
        private XDictionary<GameObject, ulong> mDicItem2UID = new XDictionary<GameObject, ulong>();
        /// <summary>
        /// Caches each friend row's BtnStateController so the online/offline visual state can be
        /// set without a fresh component lookup.
        /// </summary>
        private XDictionary<Transform, BtnStateController> mDicItem2BtnStates = new XDictionary<Transform, BtnStateController>();
        /// <summary>
        /// Rich-text templates where {0} is the player name and {1} is the parenthesized state;
        /// only the state color differs between the online, in-game and offline templates.
        /// </summary>
        private string mColorOnline = "<Color=#FFFFFFFF>{0}</color>  <color=#50FE4CFF>{1}</color>";
        private string mColorInGame = "<Color=#FFFFFFFF>{0}</color>  <color=#FEBD4CFF>{1}</color>";
        private string mColorOffline = "<Color=#FFFFFFFF>{0}</color>  <color=#868686FF>{1}</color>";
        /// <summary>
        /// Output of the last CanInviteFriendToRankGame call, kept so a refused invite can show
        /// why; the code stays -1 until the first check.
        /// </summary>
        float mCheckRankResultNote = 0;
        int mCheckRankResultCode = -1;

        /// <summary>
        /// Row count the friend scroller was last built with; a change in friend count triggers a
        /// full rebuild instead of a data refresh.
        /// </summary>
        int mCurFrinedItemsTotalCount = 0;

        /// <summary>
        /// Sets the prefab and attaches a PanelTopView as an affiliated panel whose parameters
        /// point back to this panel as parent.
        /// </summary>
        public PanelCreateMyGrounpView()
        {
            PanelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_CREATE_GROUNP);
            AffiliatedPanelParam param = new AffiliatedPanelParam();
            param.ModelId = 59;
            param.PanelName = "PanelTopView";
            var subParam = UIPanelManager.GetTopViewParam(0, 4, 0);
            subParam.parentPanel = this;
            subParam.localUISibling = int.MaxValue;       //强制挂在最上层
            param.Params = subParam;
            subParam.parentPanel = this;
            subParam.localUISibling = int.MaxValue;       //强制挂在最上层
            AddAffiliatedPanel(param);
        }

        bool mIsDisposed = false;

        /// <summary>
        /// Guarded so a second call does nothing; RemoveEvents runs before the fields are released
        /// because it still needs the input field, the start button and mDicItem2UID.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed)
                return;
            mIsDisposed = true;
            base.Dispose();
            RemoveEvents();
            mMultplyItemMyTeam = DisposeExt.TryDispose(mMultplyItemMyTeam);
            mBtnStartMatch = DisposeExt.TryDispose(mBtnStartMatch);
            mBtnStartMatchDisable = DisposeExt.TryDispose(mBtnStartMatchDisable);
            mModeText = DisposeExt.TryDispose(mModeText);
            mBtnStartMatchText = DisposeExt.TryDispose(mBtnStartMatchText);
            mUnActiveIcon = DisposeExt.TryDispose(mUnActiveIcon);
            mFriendsListTitle = DisposeExt.TryDispose(mFriendsListTitle);
            mMultplyItemFriends = DisposeExt.TryDispose(mMultplyItemFriends);
            mInputField = DisposeExt.TryDispose(mInputField);
            mTextInputTips = DisposeExt.TryDispose(mTextInputTips);
            mShowMsgScroll = DisposeExt.TryDispose(mShowMsgScroll);
            mReadyInput = DisposeExt.TryDispose(mReadyInput);
            mMsgScrollBackground = DisposeExt.TryDispose(mMsgScrollBackground);
            mMsgArea = DisposeExt.TryDispose(mMsgArea);
            mFriendsList = DisposeExt.TryDispose(mFriendsList);
            mListMyTeamer = DisposeExt.TryDispose(mListMyTeamer);
            mInvitateCd = DisposeExt.TryDispose(mInvitateCd);
            mDicItem2UID = DisposeExt.TryDispose(mDicItem2UID);
        }

        /// <summary>
        /// Stops the net-state update and both timer handlers, then strips listeners from the input
        /// field, the start button and every object registered in mDicItem2UID; each block is
        /// null-checked so it still works after OnDestroy has cleared the fields.
        /// </summary>
        void RemoveEvents()
        {
            UIGlobalFunction.Instance.RemoveUpdateNetState();
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateInvitaFriendCD);
            GlobalLogic.gTimer.RemoveUpdateHandler(GetPlayerOnLineInfo);

            if (mInputField != null)
            {
                mInputField.onValueChanged.RemoveAllListeners();
                mInputField.onEndEdit.RemoveAllListeners();
                mInputField = DisposeExt.TryDispose(mInputField);
            }
            if (mBtnStartMatch != null)
            {
                UGUIClickHandler.Get(mBtnStartMatch).RemoveAllHandler(true);
                UGUIUpDownHandler.Get(mBtnStartMatch).RemoveAllHandler(true);
            }

            if (mDicItem2UID != null)
            {
                var list = mDicItem2UID.GetList();
                for (int i = 0; i < list.Count; ++i)
                {
                    var item = list[i];
                    if (null != item.Key)
                        UGUIClickHandler.Get(item.Key).RemoveAllHandler(true);
                }
            }
        }

        public override int GetPanelID()
        {
            return (int)EPanelType.PanelCreateGrounp;
        }

        public override void Init()
        {
            // Each lookup below depends on the prefab's child paths, so renaming a node in the
            // prefab leaves the matching field null.
            mMultplyItemMyTeam = GetChildUIScript<MultplyItem>("Left/PlayerList");

            mBtnStartMatch = FindChildObj("Left/BtnStart");
            mBtnStartMatchDisable = FindChildObj("Left/BtnStart/Disable");
            mModeText = GetChildUIScript<Text>("Left/BattleMode");
            mModeNameBgRect = FindChild("Left/BattleModeBg") as RectTransform;
            mBtnStartMatchText = GetChildUIScript<Text>("Left/BtnStart/Text");

            #region 刘海屏适配
            // The left area shrinks inward on both sides by IphonexOffsetX, while the right area
            // keeps its width and shifts left by the same amount; with an offset of 40, left loses
            // 80 in width and right moves 40 to the left.
            if (GameConfig.IsIphonex)        //增加适配代码，增加的刘海屏手机
            {
                RectTransform leftRect = FindChildObj("Left").GetRectTransform();
                leftRect.offsetMax = new Vector2(leftRect.offsetMax.x - GameConfig.IphonexOffsetX, leftRect.offsetMax.y);
                leftRect.offsetMin = new Vector2(leftRect.offsetMin.x + GameConfig.IphonexOffsetX, leftRect.offsetMin.y);
                RectTransform rightRect = FindChildObj("Right").GetRectTransform();
                rightRect.offsetMax = new Vector2(rightRect.offsetMax.x - GameConfig.IphonexOffsetX, rightRect.offsetMax.y);
                rightRect.offsetMin = new Vector2(rightRect.offsetMin.x - GameConfig.IphonexOffsetX, rightRect.offsetMin.y);
            }
            #endregion

            mFriendsListTitle = GetChildUIScript<Text>("Right/Bg/root/Title");
            // Scroll list of friend rows; row content is filled by SetFriendItemData.
            mMultplyItemFriends = GetChildUIScript<UIScroller>("Right/FriendsList/Container");

            //聊天输入框
            mInputField = FindChildObj("Left/GrooupChat/InputField").GetComponent<InputField>();
            mTextInputTips = FindChildObj("Left/GrooupChat/InputField/Placeholder").GetComponent<Text>();
            mTextInputTips.SetTextById(3003);
            mReadyInput = FindChildObj("Left/GrooupChat/InputField/InputReady");

            //聊天滑动
            mMsgScrollBackground = GetChildUIScript<RectTransform>("Left/GrooupChat/ShowMsg/Bg");
            mMsgArea = GetChildUIScript<RectTransform>("Left/GrooupChat/ShowMsg");
            mShowMsgScroll = FindChildObj("Left/GrooupChat/ShowMsg/ScrollRect").GetComponent<UGUIScrollPanelV>();
            // Chat messages are rendered as GrounpChatMsgItem entries, stacked from the bottom
            // with no vertical gap and auto-scrolled upward as messages arrive.
            mShowMsgScroll.InitItemType<GrounpChatMsgItem>();
            mShowMsgScroll.Init();
            mShowMsgScroll.SpacingY = 0;
            mShowMsgScroll.IsAutoUp = true;
            mShowMsgScroll.IsFillBottomFirst = true;

            InitComponentText();
        }

        void InitComponentText()
        {
            mBtnStartMatchText.SetTextByUpperChar(20);
            mFriendsListTitle.SetTextByUpperChar(3001);
        }

        /// <summary>
        /// Requires Init to have run, since mInputField is set there; input is checked per
        /// character, the placeholder hint follows the text, and end of editing sends.
        /// </summary>
        public override void InitEvent()
        {
            mInputField.onValidateInput += OnValidateInput;
            mInputField.onValueChanged.AddListener(OnInputChanged);
            mInputField.onEndEdit.AddListener(OnSubmit);   //单行模式默认按回车或强制响应失去焦点事件
        }

        /// <summary>
        /// Appends the message, then sizes the chat background to the scroll content height; any
        /// positive height is turned into 0, so the background ends up 5 units high unless the
        /// content height is negative.
        /// </summary>
        public void AddMsg(ClientPushChat msg)
        {
            mShowMsgScroll.Append(msg);
            float v = (float)mShowMsgScroll.GetContentSize().y;
            if (v > 0f)
            {
                v = 0f;
            }
            mMsgScrollBackground.sizeDelta = new Vector2(mMsgArea.rect.width, v + 5);
        }

        /// <summary>
        /// onEndEdit also fires when focus is lost, so empty text is ignored; a non-empty message
        /// goes to all ids in MyTeamMembers, which includes the player's own uid, and the field is
        /// then cleared.
        /// </summary>
        void OnSubmit(string txt)
        {
            List<ulong> ids = DataManager.Instance.GlobalData.MyTeamMembers;
            if (txt.Length > 0)
            {

                ChatModel.Instance.ReqSendMsg(txt, (uint)EChatType.E_CHAT_TYPE_MATCH_TEAM, ids);
                mInputField.text = string.Empty;
            }
        }

        /// <summary>
        /// Shows the ready-to-type hint only while the field is empty.
        /// </summary>
        void OnInputChanged(string value)
        {
            if (value.Length == 0)
                mReadyInput.SetActive(true);
            else
                mReadyInput.SetActive(false);
        }

        /// <summary>
        /// Measures the text as it would be with the new character using the shared counting rule;
        /// over the limit, it shows a tip, puts back the previous text and returns '\0', which
        /// makes the InputField drop the character. With a limit of 30, a 30-count text plus one
        /// more character is refused.
        /// </summary>
        char OnValidateInput(string input, int charIndex, char addedChar)
        {
            string temStr = input + addedChar;
            int count = UIGlobalFunction.Instance.GetCharCount(temStr);
            int limitCount = UIGlobalFunction.Instance.GetMaxChatMsgCharCount();
            if (count > limitCount)
            {
                UIPanelManager.ShowTipsWithText(3008.GetStringById(limitCount.ToString()));
                mInputField.text = input;
                return '\0';
            }
            return addedChar;
        }

        /// <summary>
        /// Click handler for the start button; it is attached only when the player leads the team
        /// and isjiesuan is false, and it always reports the click as handled.
        /// </summary>
        bool StartMatch(GameObject obj, PointerEventData data)
        {
            SimpleSingleton<GlobalFunction>.Instance.SendMatchReq(0u, false);
            return true;
        }

        /// <summary>
        /// Reloads the friends from DataManager; when the count differs from the last build, the
        /// scroller is rebuilt for the new count, otherwise the existing rows are only refreshed. A
        /// null list leaves the view untouched.
        /// </summary>
        void ShowFriendsList()
        {
            mFriendsList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetAllFriendsInfo();
            if (null == mFriendsList)
                return;
            if (mFriendsList.Count != mCurFrinedItemsTotalCount)
            {
                mCurFrinedItemsTotalCount = mFriendsList.Count;
                if (null != mMultplyItemFriends)
                {
                    // Creating the scroll also resets mCurFrinedItemsTotalCount's meaning: further
                    // calls with the same count only refresh rows.
                    mMultplyItemFriends.CreateScroll(mCurFrinedItemsTotalCount, 10, SetFriendItemData);
                }
            }
            else
            {
                mMultplyItemFriends.UpdateData();
            }
        }

        //由于在选择匹配房间或免费守护灵之后需要回到这里，这个面板不能销毁
        public void UpdateView()
        {
            ShowFriendsList();
            UpdateTeamItems();
        }

        /// <summary>
        /// Row callback for the friend scroller: binds row index to mFriendsList[index] and sets
        /// rank, head icon and online state. It rebinds the click handlers and records the row's
        /// button and icon in mDicItem2UID. It returns early for a null row, an index past the list
        /// end, a null entry or a row without FriendListItemDesc.
        /// </summary>
        private void SetFriendItemData(UIScrollIndex transItem, int index)
        {
            if (transItem == null)
            {
                return;
            }
            Transform item = transItem.transform;
            FriendListItemDesc desc = item.GetComponent<FriendListItemDesc>();
            if (mFriendsList == null || index > mFriendsList.Count - 1)
            {
                return;
            }
            PbRoleIconInfo data = mFriendsList[index];
            if (data == null)
            {
                return;
            }
            if (desc == null)
            {
                return;
            }
            BtnStateController stateController = item.GetComponent<BtnStateController>();
            if (!mDicItem2BtnStates.ContainsKey(item))
            {
                mDicItem2BtnStates.Add(item, stateController);
            }
            // The indexer write after the add keeps the cached controller current when the same
            // row object is seen again.
            mDicItem2BtnStates[item] = stateController;
            SetRankData(desc, data);

            desc.Intimacy.SetTextByUpperChar(400, false);
            desc.Icon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int)data.image_id);
            SetFriendOnLineState(item, desc, data);

            // Handlers are cleared before being added, so calling this again for the same row
            // leaves one handler and not a stack of them.
            UGUIClickHandler.Get(desc.BtnAgree.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(desc.BtnAgree.gameObject).onPointerClick += InviteFriend;

            UGUIClickHandler.Get(desc.Icon.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(desc.Icon.gameObject).onPointerClick += OnClickFriendHead;

            UIDescInfo descInfo = desc.BtnAgree.gameObject.GetComponent<UIDescInfo>();
            if (null == descInfo)
                descInfo = desc.BtnAgree.gameObject.AddComponent<UIDescInfo>();
            // A reused row may now show a different friend, so its uid entry is overwritten and
            // not just added once.
            if (!mDicItem2UID.ContainsKey(desc.BtnAgree.gameObject))
            {
                mDicItem2UID.Add(desc.BtnAgree.gameObject, data.uid);
            }
            mDicItem2UID[desc.BtnAgree.gameObject] = data.uid;

            if (!mDicItem2UID.ContainsKey(desc.Icon.gameObject))
            {
                mDicItem2UID.Add(desc.Icon.gameObject, data.uid);
            }
            mDicItem2UID[desc.Icon.gameObject] = data.uid;
        }

        /// <summary>
        /// Registers a callback that sets the rank icon and name and also runs it now; its text
        /// argument is ignored and the rank is read from data captured at registration.
        /// </summary>
        void SetRankData(FriendListItemDesc desc, PbRoleIconInfo data)
        {
            desc.RankName.AddLansChangeListenerAndInvoke((text) =>
            {
                string text_value = 63094.GetStringById();
                TBL.X_Rank.Data.Values icon_value = UIGlobalFunction.Instance.GetRankData(data.rank_level);
                // With rank data the icon is shown and the name moves to x 198 to make room for
                // it; without it the icon is hidden, the name sits at x 135 and the default string
                // stays.
                if (icon_value != null)
                {
                    desc.RankIcon.sprite = UIGlobalFunction.Instance.GetDivitionIcon(icon_value.icon);
                    desc.RankIcon.gameObject.SetActive2(true);//显示
                    desc.RankName.transform.SetAnchoridPositionX(198f);
                    text_value = UIGlobalFunction.Instance.GetDivitionName(data.rank_level);
                }
                else
                {
                    desc.RankName.transform.SetAnchoridPositionX(135f);
                    desc.RankIcon.gameObject.SetActive2(false);//隐藏
                }
                desc.RankName.SetText(text_value);

            });
        }

        /// <summary>
        /// Does nothing if any argument is null; online friends go through OnLineState with the row
        /// controller PRESSED, offline friends get the gray name template, a hidden invite button,
        /// a NORMAL controller and a grayed head icon.
        /// </summary>
        void SetFriendOnLineState(Transform tran, FriendListItemDesc desc, PbRoleIconInfo data)
        {
            if (null == tran || null == desc || null == data)
                return;
            BtnStateController stateController;
            // Falls back to a direct component lookup when SetFriendItemData has not cached the
            // controller for this row.
            if (!mDicItem2BtnStates.ContainsKey(tran))
            {
                stateController = tran.GetComponent<BtnStateController>();
                mDicItem2BtnStates.Add(tran, stateController);
            }
            else
                stateController = mDicItem2BtnStates[tran];
            if (data.is_online)
            {
                OnLineState(desc, data);
                stateController.SetState(BtnStateController.E_BtnState.PRESSED);
            }
            else
            {
                string playerName = UIGlobalFunction.Instance.GetEffectiveStr(desc.Name, data.name);
                string offline = 3027.GetStringById();
                offline = "(" + offline + ")";
                string name = string.Format(mColorOffline, playerName, offline);
                desc.Name.SetText(name);
                desc.BtnAgree.gameObject.SetActive2(false);
                stateController.SetState(BtnStateController.E_BtnState.NORMAL);
                GrayUtils.SetImageGrayForMask(desc.Icon, true);
            }
        }

        /// <summary>
        /// Picks the state text and color from cur_action: matching, GameEndEnter and battle use
        /// the in-game color and keep the invite button hidden, and any other action uses the
        /// online color and shows it. The button is then grayed, though still visible, if the
        /// friend is already a team member or, in rank mode, fails the rank check.
        /// </summary>
        void OnLineState(FriendListItemDesc desc, PbRoleIconInfo data)
        {
            if (null == desc || null == data)
            {
                return;
            }
            GrayUtils.SetImageGray(desc.Icon,false);
            desc.BtnAgree.gameObject.SetActive2(false);
            uint playSate = data.cur_action;
            string state = string.Empty;
            string colorTxt = mColorInGame;
            if (playSate == (uint)EUserAction.E_USER_ACTION_MATCHING)
            {
                state = 163.GetStringById();
            }
            else if (playSate == (uint)EUserAction.GameEndEnter)
            {
                state = 139.GetStringById();
            }
            else if (playSate == (uint)EUserAction.E_USER_ACTION_BATTLE)
            {
                state = 284.GetStringById();
            }
            else
            {
                state = 144.GetStringById();
                colorTxt = mColorOnline;
                desc.BtnAgree.gameObject.SetActive2(true);
            }
            state = "(" + state + ")";
            string playerName = UIGlobalFunction.Instance.GetEffectiveStr(desc.Name, data.name);
            string name = string.Format(colorTxt, playerName, state);
            desc.Name.SetText(name);
            bool can_agree_team = true;
            if (isRankGameMode)
            {
                // Also overwrites mCheckRankResultCode and mCheckRankResultNote as a side effect.
                can_agree_team = CanInviteFriendToRankGame(data.uid);
            }
            bool is_team_member = DataManager.Instance.GlobalData.MyTeamMembers.Contains(data.uid);
            GrayUtils.SetObjAndChildsGrayForMask(desc.BtnAgree.gameObject, !can_agree_team || is_team_member);
        }

        //邀请好友
        bool InviteFriend(GameObject obj, PointerEventData data)
        {
            DataGlobal global = DataManager.Instance.GlobalData;
            if (global.MyTeamMembers.Count >= global.TeamerMaxCount)
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(380.GetStringById(), true, false, 0);
                return false;
            }
            if (mDicItem2UID.ContainsKey(obj))
            {
                ulong uid = mDicItem2UID[obj];
                if (isRankGameMode && !CanInviteFriendToRankGame(uid))
                {
                    UIGlobalFunction.Instance.ShowCannotBeginRankGameNote(uid, mCheckRankResultCode, mCheckRankResultNote);
                    return false;
                }
                if (global.MyTeamMembers.Contains(uid))
                {
                    UIPanelManager.ShowTipsWithoutBtnForCanvas2(404.GetStringById(), true, false, 0);
                    return false;
                }
                InviteFriend(uid);
            }
            return true;
        }

        /// <summary>
        /// First invite to a uid adds a 10-second cooldown and sends; later clicks send only once
        /// the counter has reached 0, otherwise a tip shows the seconds left. Since
        /// UpdateInvitaFriendCD removes entries one tick after they reach 0, a click at that point
        /// starts a fresh 10-second entry.
        /// </summary>
        void InviteFriend(ulong uid)
        {
            bool canInvite = false;
            if (!mInvitateCd.ContainsKey(uid))
            {
                mInvitateCd.Add(uid, 10);
                canInvite = true;
            }
            else
            {
                canInvite = mInvitateCd[uid] <= 0;

            }
            if (canInvite)
            {
                SendInviteFriendCmd(uid);
            }
            else
            {
                string note = string.Format(175.GetStringById(), mInvitateCd[uid]);
                UIPanelManager.ShowTipsWithText(note);
            }
        }

        //发起组队邀请
        void SendInviteFriendCmd(ulong uid)
        {
            PbRoleIconInfo friend = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetRoleDetailsByUid(uid);
            if (null != friend)
            {
                uint mine_zoneid = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetCurMatchServerZoneid();      //当前进入匹配服的zoneid
                bool crossZone = friend.zone != mine_zoneid;              //不对应跨服处理
                if (crossZone)
                {
                    var note_view = UIPanelManager.ShowTipsWithBtn(new PanelTipsWithBtn.TipParams()
                    {
                        ShowCancelBtn = true,
                        BtnCancelTips = 57.GetStringById(),
                        NoteContent = 810.GetStringById()
                    });
                    note_view.BtnCallback = () =>
                    {
                        SendInviteCmd(uid);
                    };
                }
                else
                {
                    SendInviteCmd(uid);
                }
            }
        }

        /// <summary>
        /// The request carries the current game mode and team size so the invite reflects this
        /// team's settings.
        /// </summary>
        void SendInviteCmd(ulong uid)
        {
            uint mode = SimpleSingleton<DataManager>.Instance.GlobalData.GameMode;
            TeamMatchInviteReq req = new TeamMatchInviteReq();
            req.friend_uid = uid;
            req.game_mode = mode;
            req.team_max_cnt = (uint)SimpleSingleton<DataManager>.Instance.GlobalData.TeamerMaxCount;
            NetworkManagerSend.Instance.SendCmd((int)E_NetZoneCmd.TEAM_MATCH_INVITE_REQ, (int)E_NetZoneCmd.TEAM_MATCH_INVITE_RSP, req);
        }


        /// <summary>
        /// Returns false when the friend's details are unknown; otherwise the result depends on the
        /// friend's level, and both the code and note are stored in fields for later tips.
        /// </summary>
        bool CanInviteFriendToRankGame(ulong uid)
        {
            PbRoleIconInfo friend = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetRoleDetailsByUid(uid);
            if (null != friend)
            {
                mCheckRankResultCode = UIGlobalFunction.Instance.CanStartRankGame(friend.level, ref mCheckRankResultNote);
                return (mCheckRankResultCode == (int)RET.Ret.SUCCESS);
            }
            return false;
        }

        //刷新界面
        public override void OnShow()
        {
            // 页面状态切换
            DataGlobal globalData = SimpleSingleton<DataManager>.Instance.GlobalData;
            // Marks this screen and the team-match action as the player's current state before any
            // view is built.
            globalData.CurLoginScenePanelID = ECurLoginSceneState.CREATE_GROUNP_VIEW;//设置当前状态
            SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(proto.EUserAction.E_USER_ACTION_TEAM_MATCH);

            // Must be set before UpdateLeftView and the friend rows read it; mDicItem2UID is
            // cleared so stale row mappings from a previous showing are dropped before the seats
            // re-register theirs.
            isRankGameMode = SimpleSingleton<GlobalFunction>.Instance.IsInRankMode(globalData.GameMode);
            mDicItem2UID.Clear();
            UpdateLeftView();
            UpdateRightView();
            GlobalLogic.gTimer.AddUpdateHandler(GetPlayerOnLineInfo);
            // Chat history is cleared on each showing and the background collapses to zero size.
            mShowMsgScroll.RemoveAllItems();
            mMsgScrollBackground.sizeDelta = new Vector2(0, 0);
        }

        /// <summary>
        /// Timer handler: counts updateTime down by the elapsed time and, once it reaches 0, resets
        /// it to GET_SOCAIL_INFO_INTERVAL_TIME and requests icon info for every non-null friend uid
        /// in RoleSocialInfo. No request is sent when there are no friend uids, and it returns
        /// false on every path.
        /// </summary>
        bool GetPlayerOnLineInfo(float t)
        {
            updateTime -= t;
            if (updateTime <= 0)
            {
                updateTime = GameConfig.GET_SOCAIL_INFO_INTERVAL_TIME;
                //只是拉在线状态
                InfoRoleIconInfoMGetReq req = new InfoRoleIconInfoMGetReq();
                req.is_account_friend = true;
                PbRoleSocialInfo roleSocialInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleSocialInfo;
                if (null != roleSocialInfo && null != roleSocialInfo.friend_list && roleSocialInfo.friend_list.Count > 0)
                {
                    List<PbSocialFriend> item = roleSocialInfo.friend_list;
                    for (int i = 0; i < item.Count; i++)
                    {
                        PbSocialFriend socialInfo = item[i];
                        if (null != socialInfo)
                        {
                            req.uid_list.Add(socialInfo.uid);
                        }
                    }
                }

                if (req.uid_list.Count > 0)
                {
                    req.is_account_friend = true;
                    SimpleSingleton<NetworkManager>.Instance.SendCmd((int)E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ, req);
                }
            }
            return false;
        }

        /// <summary>
        /// On success the panel is hidden; any other result shows the error text from the response.
        /// </summary>
        public void OnMatchRsp(IExtensible rsp)
        {
            GameMatchRsp package = rsp as GameMatchRsp;
            if (package.ret.ret == (int)RET.Ret.SUCCESS)
            {
                HidePanel(true);
            }
            else
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(package.ret.GetErrorNoteStringById(), true, false, 0);
            }
        }

        /// <summary>
        /// Leaving the screen tells the server what happened to the team: a leader with other
        /// members cancels the team match, a leader alone resets it, and a non-leader quits it. The
        /// local team list and size are then cleared and the state returns to the main panel.
        /// </summary>
        public override void CloseManually()
        {
            base.CloseManually();

            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsTeamLeader)
            {
                if (SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers.Count > 1)
                {
                    TeamMatchCancelReq req = new TeamMatchCancelReq();
                    SimpleSingleton<NetworkManager>.Instance.SendCmd((int)E_NetZoneCmd.TEAM_MATCH_CANCEL_REQ, req);
                }
                else
                {
                    TeamMatchResetReq req = new TeamMatchResetReq();
                    SimpleSingleton<NetworkManager>.Instance.SendCmd((int)E_NetZoneCmd.TEAM_MATCH_RESET_REQ, req);
                }
            }
            else
            {
                TeamMatchQuitReq req = new TeamMatchQuitReq();
                SimpleSingleton<NetworkManager>.Instance.SendCmd((int)E_NetZoneCmd.TEAM_MATCH_QUIT_REQ, req);
            }
            DataGlobal dataGlobal = SimpleSingleton<DataManager>.Instance.GlobalData;
            dataGlobal.MyTeamMembers.Clear();
            dataGlobal.TeamerMaxCount = 0;
            SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(proto.EUserAction.E_USER_ACTION_MAIN_PANEL);
            isjiesuan = false;
        }

        /// <summary>
        /// Returning to this panel re-runs the full OnShow refresh.
        /// </summary>
        public override void OnBack()
        {
            OnShow();
        }

        /// <summary>
        /// OnHide runs first, while the fields still exist, to stop the timers; listeners are then
        /// removed and all references dropped, so no method that uses the fields may run
        /// afterwards.
        /// </summary>
        public override void OnDestroy()
        {
            OnHide();
            mInputField.onValidateInput -= OnValidateInput;
            mInputField.onValueChanged.RemoveAllListeners();
            mInputField.onEndEdit.RemoveAllListeners();

            UGUIClickHandler.Get(mBtnStartMatch).RemoveAllHandler(true);
            UGUIUpDownHandler.Get(mBtnStartMatch).RemoveAllHandler(true);

            var list = mDicItem2UID.GetList();
            for (int i = 0; i < list.Count; ++i)
            {
                var item = list[i];
                if (null != item.Key)
                    UGUIClickHandler.Get(item.Key).RemoveAllHandler(true);
            }
            if (mShowMsgScroll != null)
            {
                mShowMsgScroll.Dispose();
                mShowMsgScroll = null;
            }


            mMultplyItemMyTeam = null;

            //detail view中的btn
            mBtnStartMatch = null;
            mModeText = null;
            mBtnStartMatchText = null;
            mUnActiveIcon = null;

            mFriendsListTitle = null;
            mMultplyItemFriends = null;

            mInputField = null;
            mTextInputTips = null;
            mShowMsgScroll = null;
            mReadyInput = null;
            mMsgScrollBackground = null;
            mMsgArea = null;
            mFriendsList = null;
            mListMyTeamer = null;
            mInvitateCd = null;
            mDicItem2UID = null;
        }


        /// <summary>
        /// Sets the mode caption, a fixed caption for rank mode or the GameMode table name
        /// otherwise, then widens its background to the text width plus 100. It puts the player's
        /// own uid into an empty team list before drawing the seats.
        /// </summary>
        void UpdateLeftView()
        {
            if (isRankGameMode)
            {
                mModeText.SetTextById(127);
            }
            else
            {
                TBL.X_GameMode.Data.Values gameModeData;
                if (TBL.X_GameMode.Data.map.TryGetValue((int)(SimpleSingleton<DataManager>.Instance.GlobalData.GameMode), out gameModeData))
                {
                    mModeText.SetTextById(gameModeData.name);
                }
            }
            mModeNameBgRect.sizeDelta = new Vector2(mModeText.preferredWidth + 100, mModeNameBgRect.sizeDelta.y);
            //自己必须在队伍里
            if (SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers.Count == 0)
            {
                SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers.Add(GameConfig.uid);
            }
            UpdateTeamItems();
        }

        /// <summary>
        /// The first call after OnHide, when mListMyTeamer is empty, creates TeamerMaxCount seats
        /// and fills each through SetMyTeamItem, which also collects them; later calls refill the
        /// collected seats in place.
        /// </summary>
        public void UpdateTeamItems()
        {
            isjiesuan = false;
            if (mListMyTeamer.Count == 0)
            {
                if (null != mMultplyItemMyTeam)
                {
                    mListMyTeamer.Clear();
                    mMultplyItemMyTeam.SetAndExeOnInit(SimpleSingleton<DataManager>.Instance.GlobalData.TeamerMaxCount, SetMyTeamItem);
                }
            }
            else
            {
                for (int i = 0; i < mListMyTeamer.Count; i++)
                {
                    SetMyTeamItem(mListMyTeamer[i], i);
                }
            }

            bool isLeader = SimpleSingleton<DataManager>.Instance.GlobalData.IsTeamLeader;

            // Non-leaders see the disable overlay on the start button.
            mBtnStartMatchDisable.SetActive2(!isLeader);

            // isjiesuan was just set by SetMyTeamItem if any other member is in settlement. While
            // it is true, the start button is grayed and has no click handler, even for the
            // leader.
            GrayUtils.SetObjAndChildsGray(mBtnStartMatch, isjiesuan);

            if (isLeader && !isjiesuan)
            {
                UGUIClickHandler.Get(mBtnStartMatch).RemoveAllHandler(true);
                UGUIUpDownHandler.Get(mBtnStartMatch).RemoveAllHandler(true);
                UGUIClickHandler.Get(mBtnStartMatch).onPointerClick += StartMatch;
            }
            else
            {
                UGUIClickHandler.Get(mBtnStartMatch).RemoveAllHandler(true);
                UGUIUpDownHandler.Get(mBtnStartMatch).RemoveAllHandler(true);
            }
        }

        /// <summary>
        /// Resets the seat to its empty look and then, if index is inside MyTeamMembers, fills it
        /// for that uid. Only seats for other players set isLeader, so the delete button shows on
        /// other members' seats, and only when the player leads; MyTeamMembers[0] gets the owner
        /// badge.
        /// </summary>
        void SetMyTeamItem(Transform trans, int index)
        {
            FriendListItemDesc desc = trans.GetComponent<FriendListItemDesc>();
            if (null == mUnActiveIcon)
            {
                mUnActiveIcon = desc.BtnChat.sprite;
            }

            desc.BtnDelete.gameObject.SetActive2(false);
            desc.Name.gameObject.SetActive2(false);

            desc.Icon.sprite = mUnActiveIcon;
            desc.BtnFrame.gameObject.SetActive2(true);//显示未激活边框          
            desc.OffLine.SetActive2(false);
            desc.BtnFrame2.gameObject.SetActive2(false);

            desc.Name.color = new Color(169 / 255f, 211 / 255f, 214 / 255f, 1.0f);
            desc.ImgGC.gameObject.SetActive2(false);
            desc.Desc.SetTextById(162);           //未加入
            if (!mListMyTeamer.Contains(trans))
                mListMyTeamer.Add(trans);

            bool isLeader = false;

            UGUIClickHandler.Get(desc.BtnDelete.gameObject).RemoveAllHandler(true);
            if (SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers.Count > index)
            {
                ulong uid = SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers[index];
                // For the player's own seat, roleInfo is filled from the player's own role
                // description; for others it is replaced by the cached details, which may be null.
                PbRoleIconInfo roleInfo = new PbRoleIconInfo();
                //uid是自己
                if (uid == GameConfig.uid)
                {
                    PbRoleDescInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerRoleDescInfo();
                    roleInfo.name = playerInfo.name;
                    roleInfo.gender = (int)playerInfo.gender;
                    roleInfo.image_id = playerInfo.image_id;
                    desc.BtnFrame.gameObject.SetActive2(false);         //不显示未加入边框
                    desc.BtnFrame2.gameObject.SetActive2(true);
                    desc.Name.SetColor(0xFEC14CFF);

                    if (SimpleSingleton<DataManager>.Instance.GlobalData.IsTeamLeader)//自己是房主
                    {
                        desc.BtnHouseOwner.GetComponent<BtnStateController>().SetState(BtnStateController.E_BtnState.PRESSED);
                        desc.BtnHouseOwner.gameObject.SetActive2(true);
                    }
                }
                else
                {
                    desc.BtnFrame.gameObject.SetActive2(false);

                    //显示在线
                    desc.OffLine.SetActive2(true);
                    desc.Name.SetColor(0xFFFFFFFF);

                    if (SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers[0] == uid)
                    {
                        desc.BtnHouseOwner.GetComponent<BtnStateController>().SetState(BtnStateController.E_BtnState.NORMAL);
                        desc.BtnHouseOwner.gameObject.SetActive2(true);
                    }

                    isLeader = SimpleSingleton<DataManager>.Instance.GlobalData.IsTeamLeader;
                    roleInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetRoleDetailsByUid(uid);
                    // Details missing: they are requested from the server and this seat keeps the
                    // empty icon and hidden name until a later refresh.
                    if (null == roleInfo)
                    {
                        //请求
                        InfoRoleIconInfoMGetReq req = new InfoRoleIconInfoMGetReq();
                        req.is_account_friend = true;
                        req.uid_list.Add(uid);
                        SimpleSingleton<NetworkManager>.Instance.SendCmd((int)E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ, req);
                    }
                    // A member in settlement sets isjiesuan, which UpdateTeamItems cleared before the
                    // seats were filled, so any one such member blocks the start. Each other member
                    // overwrites the disable overlay; the end of this method then resets it to
                    // follow leadership alone.
                    if (null != roleInfo && roleInfo.cur_action == (uint)EUserAction.GameEndEnter)
                    {
                        mBtnStartMatchDisable.SetActive2(true);
                        isjiesuan = true;
                    }
                    else
                    {
                        mBtnStartMatchDisable.SetActive2(false);
                    }
                }

                // The delete handler is attached only when details are known, after the handlers
                // were cleared earlier, so a seat never holds more than one.
                if (null != roleInfo)
                {
                    desc.BtnDelete.gameObject.SetActive2(isLeader);
                    desc.Icon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int)roleInfo.image_id);
                    UIDescInfo descInfo = desc.BtnDelete.gameObject.GetComponent<UIDescInfo>();
                    if (null == descInfo)
                        descInfo = desc.BtnDelete.gameObject.AddComponent<UIDescInfo>();
                    if (!mDicItem2UID.ContainsKey(desc.BtnDelete.gameObject))
                    {
                        mDicItem2UID.Add(desc.BtnDelete.gameObject, uid);
                    }
                    mDicItem2UID[desc.BtnDelete.gameObject] = uid;
                    //名字
                    desc.Name.gameObject.SetActive2(true);
                    desc.Name.SetText(UIGlobalFunction.Instance.GetEffectiveStr(desc.Name, roleInfo.name));
                    UGUIClickHandler.Get(desc.BtnDelete.gameObject).onPointerClick += DeletePlayer;
                }
            }
            // Final overlay state depends only on whether the player leads the team.
            mBtnStartMatchDisable.SetActive2(!SimpleSingleton<DataManager>.Instance.GlobalData.IsTeamLeader);
        }

        /// <summary>
        /// Sends a kickout for the uid registered for the clicked delete button; an unregistered
        /// object is ignored and the click reports false.
        /// </summary>
        bool DeletePlayer(GameObject obj, PointerEventData data)
        {
            UIDescInfo idInfo = obj.GetComponent<UIDescInfo>();

            if (!mDicItem2UID.ContainsKey(obj))
                return false;

            TeamMatchKickoutReq req = new TeamMatchKickoutReq();
            req.kickout_uid = mDicItem2UID[obj];
            NetworkManagerSend.Instance.SendCmd((int)E_NetZoneCmd.TEAM_MATCH_KICKOUT_REQ, (int)E_NetZoneCmd.TEAM_MATCH_KICKOUT_RSP, req);
            return true;
        }

        /// <summary>
        /// Requests fresh social data and starts the invite cooldown timer.
        /// </summary>
        void UpdateRightView()
        {
            GetSocialInfoReq req = new GetSocialInfoReq();
            NetworkManagerSend.Instance.SendCmd((int)E_NetZoneCmd.GET_SOCIAL_INFO_REQ, (int)E_NetZoneCmd.GET_SOCIAL_INFO_RSP, req);
            GlobalLogic.gTimer.AddUpdateHandler(UpdateInvitaFriendCD);
        }

        /// <summary>
        /// Counts whole seconds with mInvitateCdTimeHelper; with 0.4-second ticks the helper goes
        /// 0.4, 0.8, then 1.2 becomes 0.2 and one second is counted. On that second each cooldown
        /// above 0 drops by 1 and entries already at 0 are removed. Keys are copied first because
        /// the dictionary is changed during the pass, and the method returns false on every path.
        /// </summary>
        bool UpdateInvitaFriendCD(float t)
        {
            mInvitateCdTimeHelper += t;
            if (mInvitateCdTimeHelper >= 1)
            {
                mInvitateCdTimeHelper--;
                List<ulong> listKey = new List<ulong>();
                if (mInvitateCd != null)
                {
                    var list = mInvitateCd.GetList();
                    for (int i = 0; i < list.Count; i++)
                    {
                        listKey.Add(list[i].Key);
                    }
                    for (int i = 0, len = listKey.Count; i < len; i++)
                    {
                        ulong key = listKey[i];
                        if (mInvitateCd[key] > 0)
                        {
                            mInvitateCd[key]--;
                        }
                        else
                        {
                            mInvitateCd.Remove(key);
                        }
                    }   
                }
            }
            return false;
        }

        /// <summary>
        /// Resets both timer accumulators so the next showing polls at once, drops all cooldowns
        /// and the seat list so the seats are rebuilt, stops the timers and scrolls the friend list
        /// back to the top.
        /// </summary>
        public override void OnHide()
        {
            mInvitateCdTimeHelper = 0f;
            updateTime = 0f;
            mInvitateCd.Clear();
            mListMyTeamer.Clear();
            UIGlobalFunction.Instance.RemoveUpdateNetState();
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateInvitaFriendCD);
            GlobalLogic.gTimer.RemoveUpdateHandler(GetPlayerOnLineInfo);
            mMultplyItemFriends.transform.SetAnchoridPositionY(0f);
        }

        /// <summary>
        /// Asks for the clicked friend's profile using the uid registered for the head icon.
        /// </summary>
        bool OnClickFriendHead(GameObject obj, PointerEventData data)
        {
            ulong uid = mDicItem2UID[obj];
            SimpleSingleton<GlobalFunction>.Instance.SendGetOtherInfo(uid);
            return true;
        }
    }
}
