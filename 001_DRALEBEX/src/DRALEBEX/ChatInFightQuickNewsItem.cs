/*
 * Shows one preset in-battle chat phrase. Once addEvent has hooked the click, a click sends the
 * phrase's message id to ChatModel with message type 30. setData stores the id as a uint together
 * with the text and the isAll flag passed along with the request, and the public fields can also
 * be changed directly. Dispose runs once and drops the click handlers before releasing the view
 * and the text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    class ChatInFightQuickNewsItem : IDisposable
    {
        private GameObject mItemView;
        private Text mTextNews;
        public uint msgId;
        public bool isAll;
        private bool mDisposed;

        public ChatInFightQuickNewsItem()
        {
            mItemView = SimpleSingleton<LoadPrefab>.Instance.loadPrefabByPath(UIPanelPrefabPathConfig.CHAT_IN_FIGHT_QUICK_NEWS_ITEM);
            mTextNews = mItemView.FindChildObj("Text").GetComponent<Text>();
        }

        public GameObject view
        {
            get { return mItemView; }
        }

        public void  setData(int id, string news, bool all = false)
        {
            msgId = (uint)id;
            mTextNews.text = news;
            isAll = all;
        }


        private bool onViewClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Passes only the id and a null payload; the shown text itself is not sent.
            SimpleSingleton<ChatModel>.Instance.ReqSendMsgInFight(30u, msgId, null, isAll);
            return true;
        }

        public void addEvent()
        {
            // Adds with +=, so each extra addEvent call without removeEvent adds another send per
            // click.
            UGUIClickHandler.Get(mItemView).onPointerClick += onViewClick;
        }

        public void removeEvent()
        {
            UGUIClickHandler.Get(mItemView).RemoveAllHandler();
        }


        public virtual void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;

            if (mItemView != null)
            {
                UGUIClickHandler.Get(mItemView).RemoveAllHandler();
            }

            mItemView = mItemView.TryDispose();
            mTextNews = mTextNews.TryDispose();
        }
    }
}
