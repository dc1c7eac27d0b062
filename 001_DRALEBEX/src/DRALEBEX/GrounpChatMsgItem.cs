/*
 * A chat line in a scrolling list, recycled through a static pool. Creat takes an instance from
 * the pool, loads its prefab view on first use and shows it. Reset hides the view and returns the
 * instance to the pool. SetData renders a chat message as rich text and resizes the line to fit
 * it.
 */
namespace DRALEBEX
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    internal class GrounpChatMsgItem : BaseScrollItem
    {
        private Text mTextMsg;
        private static XPool<GrounpChatMsgItem> sPool = new XPool<GrounpChatMsgItem>();
        private bool mIsDisposed;

        public override BaseScrollItem Creat()
        {
            // The returned item comes from the pool and need not be the instance Creat is called
            // on.
            GrounpChatMsgItem item = sPool.Get();
            item.Init();
            item.View.SetActive(true);
            item.mInPool = false;
            return item;
        }

        /// <summary>
        /// Guarded by a flag so that repeated calls run base.Dispose only once.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }
            mIsDisposed = true;
            base.Dispose();
            mTextMsg = DisposeExt.TryDispose(mTextMsg);
        }

        public void Init()
        {
            // A recycled item already has its view, so the prefab is loaded only once per
            // instance.
            if (mView != null)
            {
                return;
            }
            mView = SimpleSingleton<LoadPrefab>.Instance.loadPrefabByPath(UIPanelPrefabPathConfig.CHAT_IN_FIGHT_MSG_ITEM);
            mTextMsg = mView.GetComponent<Text>();
        }

        public override void Reset()
        {
            mView.SetActive(false);
            sPool.Put(this);
        }

        public override void SetData(object data)
        {
            // Data of any other type is ignored, leaving the previous text in place.
            proto.ClientPushChat groupChat = data as proto.ClientPushChat;
            if (groupChat == null)
            {
                return;
            }

            string msg = String.Empty;
            // Lines sent by the local player get a different name colour from everyone else's.
            if (groupChat.sender.uid == SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.register_info.uid)
            {
                msg += "<color=#4CFEC1>" + groupChat.sender.name + ": </color><color=#FFFFFF>" + groupChat.msg + "</color>";
            }
            else
            {
                msg += "<color=#FEC14C>" + groupChat.sender.name + ": </color><color=#FFFFFF>" + groupChat.msg + "</color>";
            }
            mTextMsg.text = msg;

            ///文本大小设置为文本高度
            mTextMsg.rectTransform.sizeDelta = new Vector2(mTextMsg.rectTransform.rect.width, mTextMsg.preferredHeight + 10);
        }
    }

}
