/*
 * Shows one quick chat phrase in a chat panel and sends it when clicked. SetData takes either a
 * string-table id or a raw string, and a string of the form "PaladinsStrike:<number>" is treated
 * as that id. The item keeps the shown text in Msg and keeps in mSmsg the form that is sent: the
 * prefixed id for table phrases and the raw string otherwise. After AddEvent, a click sends mSmsg
 * through ChatModel and then calls the callback if one is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using proto;

namespace DRALEBEX
{
    class ChatFastPanelItem : IDisposable
    {
        private GameObject mItemView;
        private Text mTextNews;
        private string mMsg = string.Empty;
        private string mSmsg = string.Empty;

        private Action<ChatFastPanelItem> mViewClickCallBack;
        private bool mDisposed;

        public ChatFastPanelItem()
        {
            Init();
        }

        public string Msg
        {
            get { return mMsg; }
        }

        public Action<ChatFastPanelItem> ViewClickCallBack
        {
            set { mViewClickCallBack = value; }
        }

        public GameObject view
        {
            get { return mItemView; }
        }

        /// <summary>
        /// Loads the prefab only when no view exists yet, so calling Init again just finds the text
        /// again and shows the current message.
        /// </summary>
        public void Init()
        {
            if (mItemView == null)
            {
                mItemView = SimpleSingleton<LoadPrefab>.Instance.loadPrefabByPath(UIPanelPrefabPathConfig.CHAT_IN_HERO_SELECT_FAST_PANEL_ITEM);
            }

            mTextNews = mItemView.FindChildObj("Text").GetComponent<Text>();
            mTextNews.text = mMsg;
        }

        public void SetData(int id)
        {
            string news = id.GetStringById();
            mMsg = news;
            mTextNews.text = news;
            // This rebuilds the same "PaladinsStrike:id" string that the string overload parses,
            // so feeding the sent form back into SetData takes the id path again.
            mSmsg = string.Format("PaladinsStrike:{0}", id);
        }

        public void SetData(string str)
        {
            // Example: "PaladinsStrike:12" splits into two parts, the prefix matches and 12
            // parses, so table text 12 is shown. "hello", "PaladinsStrike:abc" or a text with two
            // colons falls through and is shown and sent as it is.
            string[] strList = str.Split(new char[]{':'});

            if (strList.Length == 2)
            {
                int id = 0;

                if (strList[0].Equals("PaladinsStrike"))
                {
                    if (int.TryParse(strList[1], out id))
                    {
                        SetData(id);
                        return;
                    }
                }
            }

            mMsg = str;
            mTextNews.text = str;
            mSmsg = str;

        }

        private bool OnViewClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {

            // Sends with message type 33 and the stored send form, then notifies the callback.
            SimpleSingleton<ChatModel>.Instance.ReqSendMsgInHeroSelect(33u, mSmsg);
            if (mViewClickCallBack != null)
            {
                mViewClickCallBack(this);
            }
            return true;
        }

        public void AddEvent()
        {
            UGUIClickHandler.Get(mItemView).onPointerClick += OnViewClick;
        }

        public void RemoveEvent()
        {
            UGUIClickHandler.Get(mItemView).RemoveAllHandler();
        }

        public virtual void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            // Set before releasing anything, so a second call returns at once.
            mDisposed = true;

            if (mItemView != null)
            {
                UGUIClickHandler.Get(mItemView).RemoveAllHandler();
            }

            mItemView = mItemView.TryDispose();
            mTextNews = mTextNews.TryDispose();
            mViewClickCallBack = mViewClickCallBack.TryDispose();
        }
    }
}
