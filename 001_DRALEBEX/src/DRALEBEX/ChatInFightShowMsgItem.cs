/*
 * Builds one line of the in-battle chat log. setMsg picks a format string by message type, fills
 * in the player and hero names, appends the message and wraps the whole line in a rich-text color
 * tag chosen by team. The Text sits on the prefab root, and after each update its height is set to
 * the text's preferred height. Dispose runs once and releases the view and the text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using proto;

namespace DRALEBEX
{
    class ChatInFightShowMsgItem : IDisposable
    {
        private GameObject mItemView;
        private Text mTextMsg;
        private bool mDisposed;

        public ChatInFightShowMsgItem()
        {
            mItemView = SimpleSingleton<LoadPrefab>.Instance.loadPrefabByPath(UIPanelPrefabPathConfig.CHAT_IN_FIGHT_MSG_ITEM);
            mTextMsg = mItemView.GetComponent<Text>();
        }

        public GameObject view
        {
            get { return mItemView; }
        }

        public void setMsg(uint type, string player, string hero, string msg, bool isMyTeam)
        {
            string strMsg = string.Empty;
            string str = string.Empty;

            // Type 31 uses one format string and every other type uses the other; both are filled
            // with player as {0} and hero as {1}.
            if (type == 31u)
            {
                str = EnumChat.MsgStr3030.GetStringById();
            }
            else
            {
                str = EnumChat.MsgStr3031.GetStringById();
            }

            strMsg = string.Format(str, player, hero);

            // The message is appended after formatting, so braces inside it are not read as format
            // items.
            strMsg += msg;
            if (isMyTeam)
            {
                strMsg = "<color=#12A3ff>" + strMsg + "</color>";
            }
            else
            {
                strMsg = "<color=#ff2610>" + strMsg + "</color>";
            }

            mTextMsg.text = strMsg;
            mTextMsg.rectTransform.sizeDelta = new Vector2(mTextMsg.rectTransform.rect.width, mTextMsg.preferredHeight + 1);//针对单行文字间隔过大，优化
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public virtual void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
            mItemView = mItemView.TryDispose();
            mTextMsg = mTextMsg.TryDispose();
        }
    }
}
