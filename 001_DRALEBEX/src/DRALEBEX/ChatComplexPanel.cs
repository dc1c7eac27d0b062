/*
 * Wraps a vertical scroll container of chat messages and connects it to the chat window. The
 * constructor configures the container and hooks two of its callbacks, each of which passes the
 * container's UnShowCount to a handler assigned from outside through the write-only properties.
 * Messages arrive one at a time through ShowMsg, or in bulk from the model's system chat list when
 * OnShow clears and refills the container. While the scroll view is active it listens for
 * hero-head clicks and sends an icon-info request for any clicked player other than the local one.
 * Hiding clears that selection and drops the listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 带滑动条的消息展示区
    /// </summary>
    class ChatComplexPanel : IDisposable
    {
        GameObject mScroll;
        UGUIScrollPanelV mScrollControlV;   //消息容器

        ulong mCurSelectedPlayerUID = 0;    //当前选中的英雄头像的玩家的UID

        Action<int> mActOnUnShowMsgCount;   //提示有多少条未查看的消息

        Action<int> mActOnItemShow;

        public ChatComplexPanel(PanelMainChat mainChat)
        {
            mScroll = mainChat.FindChildObj("MsgScrollRect");
            mScrollControlV = mScroll.GetComponent<UGUIScrollPanelV>();
            // The container is initialised first, and only then configured.
            mScrollControlV.Init();
            mScrollControlV.IsAutoUp = true;
            mScrollControlV.MaxCount = 50;

            mScrollControlV.ItemMaxWidth = 980;
            // These two assignments are what route container events into OnScrollAppendItem and
            // OnItemShow below.
            mScrollControlV.ActOnItemAppend = OnScrollAppendItem;
            mScrollControlV.ActOnItemShow = OnItemShow;
            // Registers ChatItem as the view type for the chat item id, so appended chat data is
            // shown with ChatItem rows.
            mScrollControlV.InitItemType<ChatItem>((int)EScrollItemType.E_ITEM_CHAT);
        }

        public Action<int> ActOnUnShowMsgCount
        {
            set
            {
                mActOnUnShowMsgCount = value;
            }
        }

        public Action<int> ActOnItemShow
        {
            set
            {
                mActOnItemShow = value;
            }
        }

        #region 初始化

        //添加消息
        public void ShowMsg(ClientPushChat msgInfo)
        {
            mScrollControlV.Append(msgInfo);
        }

        //显示所有消息
        public void ShowAllMsg()
        {
            var datas = ChatModel.Instance.GetListSystemChatInfo();
            // A null list returns at once; an empty list simply appends nothing.
            if (null == datas)
            {
                return;
            }
            int dataCount = datas.Count;
            for (int i = 0; i < dataCount; ++i)
            {
                mScrollControlV.Append(datas[i]);
            }
        }
        #endregion

        #region 容器回调

        void OnScrollAppendItem(BaseScrollItem item)
        {
            // Does nothing until a handler has been assigned through ActOnUnShowMsgCount. The
            // value passed is the container's unseen-message count, not the appended item.
            if (null != mActOnUnShowMsgCount)
            {
                mActOnUnShowMsgCount(mScrollControlV.UnShowCount);
            }
        }

        void OnItemShow(BaseScrollItem item)
        {
            if (null != mActOnItemShow)
            {
                // Like the append callback, this passes UnShowCount rather than anything about the
                // shown item.
                mActOnItemShow(mScrollControlV.UnShowCount);
            }
        }
        #endregion
        #region 界面状态更改

        public void OnShow()
        {
            // Clearing before reloading keeps messages that are already in the container from
            // being appended a second time each time the panel is shown.
            mScrollControlV.RemoveAllItems();
            ShowAllMsg();
        }

        public void OnDestory()
        {
            // OnHide runs first so the click listener is removed and the selection cleared before
            // the container is reset.
            OnHide();
            mScrollControlV.Reset();
        }

        public void SetActive(bool b)
        {
            mScroll.SetActive(b);
            //当面板显示时，才可以添加监听
            if (b)
            {
                // The listener exists only while the scroll is active. Passing false goes through
                // OnHide, which removes it and resets the selected uid to 0.
                PanelEvents.notifier.Regist("CLICK_HERO_HEAD_IN_CHAT_PANEL", OnClickHeroHead);
            }
            else
            {
                OnHide();
            }
        }

        #endregion

        #region 监听事件

        private void ReqPlayerOnLineState()
        {
            InfoRoleIconInfoMGetReq cmd = new InfoRoleIconInfoMGetReq();
            cmd.is_account_friend = true;
            // The request carries exactly one uid: the one stored by OnClickHeroHead just before
            // this call.
            cmd.uid_list.Add(mCurSelectedPlayerUID);
            NetworkManager.Instance.SendCmd(E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ, cmd);
        }

        private void OnClickHeroHead(ref EventArguments e)
        {
            // This is a hard cast, so a param of any other type throws InvalidCastException.
            HeroClickMsgInfo data = (HeroClickMsgInfo)e.param;

            PbRoleIconInfo msgInfo = data.msgInfo;
            if (null != msgInfo && msgInfo.uid != GameConfig.uid)   //未选中自己的头像
            {
                mCurSelectedPlayerUID = msgInfo.uid;
                ReqPlayerOnLineState();
            }
        }

        #endregion

        public void GoingBottom()
        {
            mScrollControlV.GoToBottom();
        }

        public void OnHide()
        {
            mCurSelectedPlayerUID = 0;
            PanelEvents.notifier.Remove("CLICK_HERO_HEAD_IN_CHAT_PANEL", OnClickHeroHead);
        }


        #region IDisposable
        private bool mDisposed;

        public virtual void Dispose()
        {
            // The flag makes later calls no-ops. The click listener is removed here as well, so a
            // disposed panel no longer reacts to hero-head clicks.
            if (!mDisposed)
            {
                mDisposed = true;

                this.mScroll = this.mScroll.TryDispose();
                this.mScrollControlV = this.mScrollControlV.TryDispose();
                this.mActOnUnShowMsgCount = this.mActOnUnShowMsgCount.TryDispose();
                this.mActOnItemShow = this.mActOnItemShow.TryDispose();

                PanelEvents.notifier.Remove("CLICK_HERO_HEAD_IN_CHAT_PANEL", OnClickHeroHead);
            }
        }

        #endregion
    }
}
