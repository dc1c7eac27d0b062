/*
 * Controls one editable slot of the player's own chat phrases, built on a view passed in rather
 * than loaded. The slot has two states: the text shown with a clear button, or only the fill-in
 * button. OnChangeState picks the state from whether the text is empty, and StrNews reads as empty
 * while the text is hidden. Clearing hides the text without erasing it, and the fill-in button
 * only calls fillInCallBack. FillIn sets id and text and then picks the state, while SetData sets
 * them without changing what is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    class ChatUserNewsItem : IDisposable
    {
        private GameObject mView;
        private Text mTextNews;
        private GameObject mBtnClear;
        private GameObject mBtnFillIn;

        private int mId;
        private Action<ChatUserNewsItem> mFillInCallBack;
        private bool mDisposed;

        public ChatUserNewsItem(GameObject view)
        {
            mView = view;
            // With a null view the constructor returns early and leaves every child reference
            // null.
            if (mView == null)
            {
                return;
            }
            mTextNews = mView.FindChildObj("Text").GetComponent<Text>();

            mBtnClear = mView.FindChildObj("BtnClear");
            mBtnFillIn = mView.FindChildObj("BtnFillIn");

            // The fill-in button's label comes from the string table.
            mBtnFillIn.FindChildObj("Text").GetComponent<Text>().SetTextById(EnumChat.MsgStr3022);
            // Starts with the text shown and both buttons hidden until FillIn or OnChangeState
            // sets the real state.
            ResetAll();
        }

        public int id
        {
            get { return mId; }
        }

        public Action<ChatUserNewsItem> fillInCallBack
        {
            set { mFillInCallBack = value; }
        }

        public Text TextNews
        {
            get { return mTextNews; }
        }

        public string StrNews
        {
            // Hidden text counts as empty, so a cleared slot reads as empty even though
            // mTextNews.text still holds the old words.
            get { return mTextNews.gameObject.activeSelf ? mTextNews.text : string.Empty; }
        }

        public void AddEvent()
        {
            UGUIClickHandler.Get(mBtnClear).onPointerClick += OnClearClick;
            UGUIClickHandler.Get(mBtnFillIn).onPointerClick += OnFillInClick;
        }

        public void RemoveEvent()
        {
            UGUIClickHandler.Get(mBtnClear).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnFillIn).RemoveAllHandler();
        }

        /// <summary>
        /// Only hides the text; mId and the text stay, so a later OnChangeState with non-empty text
        /// shows them again.
        /// </summary>
        private bool OnClearClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            mBtnFillIn.SetActive(true);
            mBtnClear.SetActive(false);
            mTextNews.gameObject.SetActive(false);
            return true;
        }

        public void OnChangeState()
        {
            // Empty text means the slot shows only the fill-in button; any text shows the text and
            // the clear button.
            if (mTextNews.text == string.Empty)
            {
                mBtnFillIn.SetActive(true);
                mTextNews.gameObject.SetActive(false);
                mBtnClear.SetActive(false);
            }
            else
            {
                mBtnFillIn.SetActive(false);
                mTextNews.gameObject.SetActive(true);
                mBtnClear.SetActive(true);
            }
        }

        private bool OnFillInClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // The callback has to be set before the fill-in button is clicked.
            mFillInCallBack(this);
            return true;
        }

        public void ResetAll()
        {
            mBtnClear.SetActive(false);
            mBtnFillIn.SetActive(false);
            mTextNews.gameObject.SetActive(true);
        }

        /// <summary>
        /// 亮显列表项信息。
        /// </summary>
        /// <param name="newId">消息Id</param>
        /// <param name="news">消息内容</param>
        public void FillIn(int newId, string news)
        {
            mId = newId;
            mTextNews.text = news;
            OnChangeState();
        }

        /// <summary>
        /// Unlike FillIn, this leaves the visibility of buttons and text as it is.
        /// </summary>
        public void SetData(int newId, string news)
        {
            mId = newId;
            mTextNews.text = news;
        }

        public virtual void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;

            // Each button is checked separately, since a view passed in as null leaves both null.
            if (mBtnClear != null)
            {
                UGUIClickHandler.Get(mBtnClear).RemoveAllHandler();
            }
            if (mBtnFillIn != null)
            {
                UGUIClickHandler.Get(mBtnFillIn).RemoveAllHandler();
            }


            mView = mView.TryDispose();
            mTextNews = mTextNews.TryDispose();
            mBtnClear = mBtnClear.TryDispose();
            mBtnFillIn = mBtnFillIn.TryDispose();
            mFillInCallBack = mFillInCallBack.TryDispose();
        }
    }
}
