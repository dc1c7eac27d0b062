/*
 * Drives the right-hand player panel of the main chat window, shown when a hero head in chat is
 * clicked. Init caches its widgets, sets fixed texts and subscribes to the click event, the
 * role-icon-info event and the look-info button. A click moves the selection effect onto the
 * clicked object. If a different player was clicked, it either resets the panel (for the local
 * player's own head) or shows that player's name, level, icon, online state and friend button. A
 * timer handler counts down a 10-second add-friend cooldown per uid, and AddFriend checks that
 * table to refuse repeat requests. OnHide and ResetState stop the timer, while OnDestory and
 * Dispose also remove the event subscriptions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using proto;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    /// <summary>
    /// 聊天主界面玩家操作界面: 点击主聊天的英雄头像时展示的界面
    /// </summary>
    public class PanelMainChatPlayerOprateView : IDisposable
    {
        #region training ui

        private Text mName;
        private Text mOnLineState;
        private Text mNote;
        private Text mUnclickText;  //Right未点击头像时显示的提示文字

        private Image BG;   //RIght背景图片
        private GameObject BtnContain;
        private GameObject RightLine;

        /// <summary>
        /// Channels are given on a 0–255 scale and divided down to 0–1. Alpha stays at its default
        /// of 1.
        /// </summary>
        private Color mColorOnlineNote = new Color(61.0f / 255.0f, 213 / 255.0f, 1.0f / 255.0f);
        private Color mColorOfflineNote = new Color(233.0f / 255.0f, 233.0f / 255.0f, 233.0f / 255.0f);

        private GameObject mPlayerHead;
        private Image HeadImage;
        private Text PlayerLev;
        private GameObject mContainer;
        private GameObject mBtnAddFriend;
        private GameObject mBtnMatch;
        private GameObject mBtnPlayerInfo;
        private GameObject mSelectEffect;   //点击头像时,用于选中的特效
        #endregion

        private PanelMainChat mParentView;
        private PbRoleIconInfo mCurPlayerInfo;
        /// <summary>
        /// The last clicked uid. It is kept even when mCurPlayerInfo is replaced, because
        /// UpdatePlayerOnlineState re-fetches details by this uid.
        /// </summary>
        private ulong mCurSelectedUid;
        /// <summary>
        /// Accumulates frame deltas until a full second has passed for the cooldown tick.
        /// </summary>
        private float updateTime;
        private bool mIsMyFriend;

        /// <summary>
        /// This is non-null exactly while OnTimeUpdate is registered with the global timer, and
        /// SetUpdate_UpdateOnTimeUpdate uses it as that flag.
        /// </summary>
        private Func<float, bool> mUpdateOnTimeUpdate;

        /// <summary>
        /// Maps a uid to the seconds left before another friend request to that uid is allowed. The
        /// timer removes an entry once it reaches zero.
        /// </summary>
        private Dictionary<ulong, float> mDicUid2AddFriendCd = new Dictionary<ulong, float>();
        /// <summary>
        /// A reusable copy of the dictionary keys. It lets OnTimeUpdate change and remove entries
        /// without modifying the dictionary while enumerating it.
        /// </summary>
        private List<ulong> mAddFriendCd = new List<ulong>();

        public PanelMainChatPlayerOprateView(PanelMainChat parentView)
        {
            mParentView = parentView;
        }

        public void Init()
        {
            mContainer = mParentView.FindChildObj("Right");
            mSelectEffect = mParentView.FindChildObj("Chat_Selected");
            mBtnAddFriend = mParentView.FindChildObj("Right/Btns/BtnAddFriend");
            mBtnMatch = mParentView.FindChildObj("Right/Btns/BtnMatch");
            mBtnPlayerInfo = mParentView.FindChildObj("Right/Btns/BtnUserInfo");
            BtnContain = mParentView.FindChildObj("Right/Btns");
            // The match button is hidden here, and nothing in this class shows it again.
            mBtnMatch.SetActive2(false);

            mName = mParentView.GetChildUIScript<Text>("Right/Name");
            mOnLineState = mParentView.GetChildUIScript<Text>("Right/OnLineState");
            mNote = mParentView.GetChildUIScript<Text>("Right/Note");
            mUnclickText = mContainer.GetChildUIScript<Text>("UnclickText");
            RightLine = mContainer.FindChildObj("Image");
            mPlayerHead = mContainer.FindChildObj("ImgHead");
            HeadImage = mPlayerHead.GetComponent<Image>();
            PlayerLev = mPlayerHead.GetChildUIScript<Text>("Text");

            BG = mContainer.GetComponent<Image>();
            InitComponentText();
            InitEvent();
        }

        private void InitComponentText()
        {
            mBtnAddFriend.GetChildUIScript<Text>("Text").SetTextByUpperChar(3037);
            mBtnMatch.GetChildUIScript<Text>("Text").SetTextByUpperChar(3038);
            mBtnPlayerInfo.GetChildUIScript<Text>("Text").SetTextByUpperChar(30119);

            mNote.SetTextById(3043);
            // Both texts start with string 3043. ResetState later switches the hint to 3044 when
            // the parent is on the friend page.
            mUnclickText.SetTextById(3043);
        }

        private void InitEvent()
        {
            PanelEvents.notifier.Regist("CLICK_HERO_HEAD_IN_CHAT_PANEL", OnClickHeroHead);
            PanelEvents.notifier.Regist("RECEIVE_ROLE_ICON_INFO", UpdatePlayerOnlineState);

            UGUIClickHandler.Get(mBtnPlayerInfo).onPointerClick += OnClickLookInfo;
        }

        private void OnClickHeroHead(ref EventArguments e)
        {
            HeroClickMsgInfo data = (HeroClickMsgInfo)e.param;

            // An early return here skips data.Release below.
            if (null == data || null == data.msgInfo)
            {
                return;
            }

            GameObject obj = data.obj;
            if (null != obj)
            {
                // The selection effect moves to the clicked object even when the same player is
                // clicked again.
                SetEffectParent(obj);
            }

            PbRoleIconInfo msgInfo = data.msgInfo;
            // The uid is recorded before the same-player check, so it always reflects the latest
            // click. For example, if player 5 is already shown and 5 is clicked again, only the
            // effect moves and the data is released.
            mCurSelectedUid = msgInfo.uid;
            //如果是已经点击了当前的玩家头像,则无需再次获取数据
            if (null == mCurPlayerInfo || msgInfo != null && msgInfo.uid != mCurPlayerInfo.uid)
            {
                mCurPlayerInfo = msgInfo;
                if (null != mCurPlayerInfo)
                {
                    // Clicking the local player's own head clears the panel instead of showing
                    // details. ResetState also stops the timer, and the call below then starts it
                    // again.
                    if (mCurPlayerInfo.uid == GameConfig.uid)
                    {
                        ResetState();
                    }
                    else
                    {
                        ShowSelectedPlayerInfo();
                    }
                }
                // Calling this repeatedly registers the handler only once, because of the null
                // check inside.
                SetUpdate_UpdateOnTimeUpdate(true); //每秒更新一次加好友cd
            }

            data.Release();
        }

        private void SetEffectParent(GameObject obj)
        {
            mSelectEffect.transform.SetParent(obj.transform);
            // Places the effect at the clicked object's anchor origin.
            mSelectEffect.transform.SetAnchoridPosition(new Vector3(0, 0, 0));
        }

        //统一 通过update 进行更新
        private void SetUpdate_UpdateOnTimeUpdate(bool add)
        {
            if (add)
            {
                if (null == mUpdateOnTimeUpdate)
                {
                    mUpdateOnTimeUpdate = OnTimeUpdate;
                    GlobalLogic.gTimer.AddUpdateHandler(mUpdateOnTimeUpdate);
                }
            }
            else
            {
                if (null != mUpdateOnTimeUpdate)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateOnTimeUpdate);
                    mUpdateOnTimeUpdate = null;
                }
            }
        }



        /// <summary>
        /// Runs from the global timer with the frame delta. Decrementing by one rather than zeroing
        /// keeps the remainder, so an accumulated 1.3 becomes 0.3. At most one one-second tick is
        /// applied per call.
        /// </summary>
        private bool OnTimeUpdate(float t)
        {
            updateTime += t;
            if (updateTime >= 1.0f) //1秒
            {
                updateTime--;
                //add fri cd --
                mAddFriendCd.Clear();
                mAddFriendCd.AddRange(mDicUid2AddFriendCd.Keys);
                // Each positive entry drops by one per tick and is removed once it reaches zero or
                // below. An entry stored at 10 therefore disappears after ten ticks.
                for (int i = mAddFriendCd.Count - 1; i > -1; i--)
                {
                    ulong tUid = mAddFriendCd[i];
                    float leftTime = mDicUid2AddFriendCd[tUid];
                    if (leftTime > 0)
                    {
                        mDicUid2AddFriendCd[tUid]--;
                        if (mDicUid2AddFriendCd[tUid] <= 0)
                        {
                            mDicUid2AddFriendCd.Remove(tUid);
                        }
                    }
                }
            }
            return false;
        }

        #region notification

        private void UpdatePlayerOnlineState(ref EventArguments e)
        {
            // Events are ignored while the right panel is inactive. The lookup may return null, in
            // which case UpdateView returns without changing anything.
            if (mContainer.activeSelf)
            {
                mCurPlayerInfo = DataManager.Instance.PlayerInfo.GetRoleDetailsByUid(mCurSelectedUid);
                UpdateView();
            }
        }

        #endregion

        public void ShowSelectedPlayerInfo()
        {
            // This needs mCurPlayerInfo to be non-null, because its fields are read without a
            // check.
            mName.SetText(mCurPlayerInfo.name);
            PlayerLev.SetText(mCurPlayerInfo.level);
            HeadImage.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int)mCurPlayerInfo.image_id);
            SetRightPanelState(true);

            mNote.gameObject.SetActive2(false);
            mName.gameObject.SetActive2(true);
            mPlayerHead.SetActive2(true);
            mOnLineState.gameObject.SetActive2(true);

            SetOnLineState();
            SetBtnsState();
        }

        public void UpdateView()
        {
            if (null == mCurPlayerInfo)
            {
                return;
            }
            SetOnLineState();
            SetBtnsState();
        }

        private void SetOnLineState()
        {
            //在线状态相关
            if (mCurPlayerInfo.is_online)
            {
                mOnLineState.color = mColorOnlineNote;

                // An online player in team match shows string 163. Any other online player shows
                // 144, and offline players show 3027 in the grey colour.
                if (mCurPlayerInfo.cur_action == (uint)proto.EUserAction.E_USER_ACTION_TEAM_MATCH)
                {
                    mOnLineState.SetText(ExtensionMethods.GetStringById(163));
                }
                else
                {
                    mOnLineState.SetText(ExtensionMethods.GetStringById(144));
                }
            }
            else
            {
                mOnLineState.color = mColorOfflineNote;
                mOnLineState.SetTextById(3027);
            }
        }

        private void SetBtnsState()
        {
            //好友相关
            mIsMyFriend = DataManager.Instance.PlayerInfo.IsFriend(mCurPlayerInfo.uid);
            // For a friend, the add button is greyed and loses all handlers. Otherwise it is
            // un-greyed and gets AddFriend after its old handlers are removed, so handlers never
            // stack.
            if (mIsMyFriend)
            {
                SetBtnAddFriendUnActive();
            }
            else
            {
                SetBtnAddFriendActive();
            }
        }

        public void ResetState()
        {
            mCurPlayerInfo = null;
            int id = 0;
            // The hint text depends on which page the parent chat panel is on.
            if (mParentView.curPage == PanelMainChat.EChatPanel.E_CHAT_PANEL_FRIEND)
            {
                id = 3044;
            }
            else
            {
                id = 3043;
            }
            mUnclickText.SetTextById(id);

            mName.gameObject.SetActive2(false);
            mPlayerHead.SetActive2(false);
            mOnLineState.gameObject.SetActive2(false);
            SetRightPanelState(false);
            SetUpdate_UpdateOnTimeUpdate(false);  //不再进行定时更新
            ResetEffect();
        }

        private bool AddFriend(GameObject obj, PointerEventData data)
        {
            if (null != mCurPlayerInfo)
            {
                ulong tUid = mCurPlayerInfo.uid;
                // Fresher details from DataManager replace the cached info when they exist. The
                // reject_friend check applies only when that lookup succeeds.
                PbRoleIconInfo info = DataManager.Instance.PlayerInfo.GetRoleDetailsByUid(tUid);
                if (null != info) mCurPlayerInfo = info;
                if (null != info && mCurPlayerInfo.reject_friend)
                {
                    string str = string.Format(ExtensionMethods.GetStringById(405), mCurPlayerInfo.name);
                    UIPanelManager.ShowTipsWithText(str);
                    return false;
                }
                //** 加好友cd
                bool exist = mDicUid2AddFriendCd.ContainsKey(tUid);
                // Cooldown example: after a request the uid holds 10. A click three ticks later
                // shows string 175 with 7 and sends nothing.
                if (exist)
                {
                    float cd = mDicUid2AddFriendCd[tUid];
                    if (cd > 0)     //target is in cd
                    {
                        string str = string.Format(ExtensionMethods.GetStringById(175), (int)cd);
                        UIPanelManager.ShowTipsWithText(str);
                        return false;
                    }
                    else
                    {
                        // An existing entry at zero or below is restarted at 10 and the request
                        // proceeds.
                        mDicUid2AddFriendCd[tUid] = 10; //reset cd
                    }
                }
                else
                {
                    mDicUid2AddFriendCd.Add(tUid, 10);  //add cd to list
                }
                // The cooldown is recorded before the request is sent. The method returns true
                // whenever a request is sent or no player is selected.
                GlobalFunction.Instance.SendAddFriendCmd(mCurPlayerInfo);
            }
            return true;
        }

        private bool MatchGame(GameObject obj, PointerEventData data)
        {
            return true;
        }



        private void SetBtnAddFriendActive()
        {
            mBtnAddFriend.SetObjAndChildsGray(false);
            UGUIClickHandler.Get(mBtnAddFriend).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnAddFriend).onPointerClick += AddFriend;
        }

        /// <summary>
        /// 设置Right面板显示状态
        /// </summary>
        /// <param name="isShowBtn">是否显示两个btn</param>
        private void SetRightPanelState(bool isShowBtn)
        {
            // With no player shown, the background is dimmed to 0.3 alpha, the hint appears, and
            // the buttons and divider are hidden.
            Color color = isShowBtn ? new Color(1.0f, 1.0f, 1.0f, 1.0f) : new Color(1.0f, 1.0f, 1.0f, 0.3f);
            BG.color = color;
            mUnclickText.gameObject.SetActive2(!isShowBtn);
            BtnContain.SetActive2(isShowBtn);
            RightLine.SetActive2(isShowBtn);
        }

        private void ResetEffect()
        {
            mSelectEffect.transform.SetParent(mContainer.transform);
            // Parks the effect under the container, offset 2000 along x away from the heads.
            mSelectEffect.transform.SetAnchoridPosition(new Vector3(2000, 0));
        }

        private void SetBtnAddFriendUnActive()
        {
            mBtnAddFriend.SetObjAndChildsGray(true);
            UGUIClickHandler.Get(mBtnAddFriend).RemoveAllHandler(true);
        }

        private void SetBtnLookInfoActive()
        {
            mBtnPlayerInfo.SetObjAndChildsGray(false);
            UGUIClickHandler.Get(mBtnPlayerInfo).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnPlayerInfo).onPointerClick += OnClickLookInfo;
        }

        private void SetBtnLookInfoUnActive()
        {
            mBtnPlayerInfo.SetObjAndChildsGray(true);
            UGUIClickHandler.Get(mBtnPlayerInfo).RemoveAllHandler(true);
        }

        public void OnHide()
        {
            // OnHide clears the selection and stops the timer but keeps the cooldown table.
            // Remaining cooldowns therefore pause until the timer is started again.
            mCurPlayerInfo = null;
            updateTime = 0;
            mCurSelectedUid = 0;
            mIsMyFriend = false;
            SetUpdate_UpdateOnTimeUpdate(false);
            ResetEffect();
        }


        private bool OnClickLookInfo(GameObject obj, PointerEventData data)
        {
            // Nothing is sent when no player is selected.
            if (null != mCurPlayerInfo)
            {
                GlobalFunction.Instance.SendGetOtherInfo(mCurPlayerInfo.uid);
            }
            return true;
        }


        public void OnDestory()
        {
            // OnHide already stops the timer, so the later SetUpdate_UpdateOnTimeUpdate(false)
            // finds the handler gone and does nothing.
            OnHide();
            PanelEvents.notifier.Remove("CLICK_HERO_HEAD_IN_CHAT_PANEL", OnClickHeroHead);
            PanelEvents.notifier.Remove("RECEIVE_ROLE_ICON_INFO", UpdatePlayerOnlineState);
            SetUpdate_UpdateOnTimeUpdate(false);

            mName = null;
            mOnLineState = null;
            mNote = null;
            mContainer = null;
            mBtnAddFriend = null;
            mBtnMatch = null;
            mBtnPlayerInfo = null;
            mParentView = null;
            mCurPlayerInfo = null;
        }



        #region IDisposable
        private bool mDisposed;

        public virtual void Dispose()
        {
            // The flag makes repeated calls no-ops. Event subscriptions are removed before the
            // cached widgets are released.
            if (!mDisposed)
            {
                mDisposed = true;

                PanelEvents.notifier.Remove("CLICK_HERO_HEAD_IN_CHAT_PANEL", OnClickHeroHead);
                PanelEvents.notifier.Remove("RECEIVE_ROLE_ICON_INFO", UpdatePlayerOnlineState);

                this.mName = this.mName.TryDispose();
                this.mOnLineState = this.mOnLineState.TryDispose();
                this.mNote = this.mNote.TryDispose();
                this.mContainer = this.mContainer.TryDispose();
                this.mBtnAddFriend = this.mBtnAddFriend.TryDispose();
                this.mBtnMatch = this.mBtnMatch.TryDispose();
                this.mBtnPlayerInfo = this.mBtnPlayerInfo.TryDispose();
                this.mParentView = null;
                this.mCurPlayerInfo = this.mCurPlayerInfo.TryDispose();

                this.mUnclickText = this.mUnclickText.TryDispose();

                this.BG = this.BG.TryDispose();
                this.BtnContain = this.BtnContain.TryDispose();
                this.RightLine = this.RightLine.TryDispose();
                this.mSelectEffect = this.mSelectEffect.TryDispose();

                this.mPlayerHead = this.mPlayerHead.TryDispose();
                HeadImage = HeadImage.TryDispose();
                PlayerLev = PlayerLev.TryDispose();


            }
        }

        #endregion
    }
}
