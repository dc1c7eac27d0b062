/*
 * Represents one row of the chat friend list. Creat builds a fresh row, and Init loads the row
 * prefab once and caches its child widgets. SetData fills in level, name, head icon and a coloured
 * state label from a PbRoleIconInfo. Assigning OnSelectFriend attaches or strips the click
 * handler. A click marks the row selected and passes the friend's uid to that callback. Reset
 * clears the data, the callback and the selection, then hides the view. Dispose runs once and
 * releases the handlers and cached components.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 聊天好友列表
    /// </summary>
    class ChatFriendsItem : BaseScrollItem
    {
        #region UI
        /// <summary>
        /// This is set only through the OnSelectFriend setter, which also manages the view's click
        /// subscription.
        /// </summary>
        Action<ulong> mOnSelectFriend;  //选中好友头像时的回调
        ulong mUid;                    //选中好友的UID

        Text mTextLevel;
        Text mTextName;
        Text mTextState;
        GameObject mSelect;
        Image mImgIcon;
        public PbRoleIconInfo friendInfo;

        BtnStateController mBtnStateController;

        /// <summary>
        /// Rich-text templates. SetData picks one of them and substitutes the localized state
        /// string for {0}.
        /// </summary>
        string mColorOnline = "<Color=#63ff25>{0}</color>";
        string mColorInGame = "<Color=#FFA126>{0}</color>";
        string mColorOffline = "<Color=#667D80>{0}</color>";
        #endregion

        public ChatFriendsItem()
        {

        }

        #region 初始化
        public void Init()
        {
            // Init does nothing once mView exists, so calling it again never reloads the prefab or
            // re-finds children.
            if (null != mView)
            {
                return;
            }
            mView = SimpleSingleton<LoadPrefab>.Instance.loadPrefabByPath(UIPanelPrefabPathConfig.CHAT_FRIEND_TEIM);  //界面加载
            mSelect = mView.FindChildObj("ImgSelect");
            mTextLevel = mView.FindChildObj("ImgHead/Text").GetComponent<Text>();
            mTextName = mView.FindChildObj("TextName").GetComponent<Text>();
            mTextState = mView.FindChildObj("TextState").GetComponent<Text>();
            mImgIcon = mView.FindChildObj("ImgHead").GetComponent<Image>();
            mBtnStateController = mView.GetComponent<BtnStateController>();//按钮状态
            // A newly built row always starts unselected.
            SetState(false);
        }


        public override void SetData(object data)
        {
            // The row expects a PbRoleIconInfo here. Its fields are read directly in the lines
            // that follow.
            friendInfo = data as PbRoleIconInfo;

            mTextLevel.text = friendInfo.level.ToString();

            mTextName.text = UIGlobalFunction.Instance.GetEffectiveStr(mTextName, friendInfo.name);//名字做优化处理

            mImgIcon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int)friendInfo.image_id);


            string colorStr = string.Empty;
            int stateId = 0;
            // The state is chosen in three cases. Online and in team match gives the in-game
            // colour and string 143. Online otherwise gives the online colour and string 144. In
            // both online cases the icon is shown in colour and the button state is PRESSED.
            // Offline gives the offline colour and string 3027, a grey icon and a NORMAL button
            // state.
            if (friendInfo.is_online)
            {
                if (friendInfo.cur_action == (uint)proto.EUserAction.E_USER_ACTION_TEAM_MATCH)
                {
                    colorStr = mColorInGame;
                    stateId = 143;
                }
                else
                {
                    colorStr = mColorOnline;
                    stateId = 144;
                }
                GrayUtils.SetImageGrayForMask(mImgIcon, false);
                mBtnStateController.SetState(BtnStateController.E_BtnState.PRESSED);
            }
            else
            {
                colorStr = mColorOffline;
                stateId = 3027;
                mTextState.text = ExtensionMethods.GetStringById(3027);
                mBtnStateController.SetState(BtnStateController.E_BtnState.NORMAL);
                GrayUtils.SetImageGrayForMask(mImgIcon, true);
            }
            string str = ExtensionMethods.GetStringById(stateId);
            // For example, an offline friend gets the localized text for 3027 wrapped as
            // <Color=#667D80>…</color> before it is written to mTextState.
            str = string.Format(colorStr, str);
            mTextState.SetText(str);
        }

        public Action<ulong> OnSelectFriend
        {
            set
            {
                // Before Init has created mView, the setter returns without storing the callback.
                if (null == mView)
                {
                    return;
                }
                if (null == value)
                {
                    // A null value strips every click handler from the view. A non-null value adds
                    // OnClickView, and the callback is stored in both cases.
                    UGUIClickHandler.Get(mView).RemoveAllHandler(true);
                }
                else
                {
                    UGUIClickHandler.Get(mView).onPointerClick += OnClickView;
                }
                mOnSelectFriend = value;
            }
        }

        public override BaseScrollItem Creat()
        {
            // Creat returns a new, already initialised row rather than this instance. It is active
            // and marked as not pooled.
            var item = new ChatFriendsItem();
            item.Init();
            item.View.SetActive(true);
            item.mInPool = false;
            return item;
        }
        #endregion
        #region 事件回调

        bool OnClickView(GameObject obj, PointerEventData data)
        {
            // With no callback the click is reported as unhandled and the row is not marked
            // selected.
            if (null == mOnSelectFriend)
            {
                return false;
            }
            // Only this row is marked selected here; nothing in this method deselects other rows.
            SetState(true);
            mOnSelectFriend(friendInfo.uid);
            return true;
        }
        #endregion
        //重置状态
        public override void Reset()
        {
            mUid = 0;
            friendInfo = null;
            // Assigning through the setter, rather than the field, also removes the click handlers
            // from the view.
            OnSelectFriend = null;
            SetState(false);
            mView.SetActive(false);
        }

        //设置选中状态
        public void SetState(bool isSelect)
        {
            mSelect.SetActive(isSelect);
        }

        #region IDisposable
        private bool mDisposed;

        public override void Dispose()
        {
            // The guard makes repeated calls harmless. The base class is disposed first, then the
            // callback and the view's click handlers are cleared before the cached widgets are
            // released.
            if (!mDisposed)
            {
                mDisposed = true;

                base.Dispose();

                this.mOnSelectFriend = null;
                if (null != mView)
                {
                    UGUIClickHandler.Get(mView).RemoveAllHandler(true);
                }

                this.mTextLevel = this.mTextLevel.TryDispose();
                this.mTextName = this.mTextName.TryDispose();
                this.mTextState = this.mTextState.TryDispose();
                this.mSelect = this.mSelect.TryDispose();
                this.mImgIcon = this.mImgIcon.TryDispose();
                this.friendInfo = this.friendInfo.TryDispose();
                this.mBtnStateController = this.mBtnStateController.TryDispose();
            }
        }

        #endregion
    }
}
