/*
 * Wraps one selectable entry in a list of replaceable chat messages. It loads its own prefab,
 * shows one table row's text, and keeps that row's type, id, initial value and display range so
 * callers can read them back. Once addEvent has hooked the click, a click lights the select image
 * and hands the item to the callback set through viewClickCallBack; clearing the highlight is left
 * to setSelectState. Dispose runs once, drops the click handlers and releases the view, the child
 * references and the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static TBL.X_News.Data;

namespace DRALEBEX
{
    class ChatChangeNewsItem : IDisposable
    {
        private GameObject mItemView;
        private Text mText;
        private GameObject mImgSelect;
        private int mType;
        private int mId;
        private int mInitValue;       //初始值
        private int mDisplayrange;    //显示范围

        private Action<ChatChangeNewsItem> mViewClickCallBack;
        private bool mDisposed;

        public ChatChangeNewsItem()
        {
            // Each instance loads its own copy of the prefab here, before init searches it for the
            // text and the select image.
            mItemView = SimpleSingleton<LoadPrefab>.Instance.loadPrefabByPath(UIPanelPrefabPathConfig.CHAT_CHANGE_NEWS_ITEM);
            init();
        }

        public Action<ChatChangeNewsItem> viewClickCallBack
        {
            set { mViewClickCallBack = value; }
        }

        public int id
        {
            get { return mId; }
        }

        public int type
        {
            get { return mType; }
        }

        public int initValue
        {
            get { return mInitValue; }
        }

        public int displayrange
        {
            get { return mDisplayrange; }
        }

        public string desciption
        {
            get { return mText.text; }
        }

  
        public GameObject view
        {
            get { return mItemView; }
        }

        private void init()
        {
            mText = mItemView.FindChildObj("Text").GetComponent<Text>();
            mImgSelect = mItemView.FindChildObj("imgSelect");
        }

        public void setData(Values data)
        {
            // The description field is an id resolved through the string table, and the resolved
            // text is what desciption later returns.
            mText.text = data.desciption.GetStringById();
            mType = data.type;
            mId = data.id;
            mInitValue = data.initValue;
            mDisplayrange = data.displayrange;
        }

        public void setSelectState(bool b)
        {
            mImgSelect.SetActive(b);
        }

        public void removeEvent()
        {
            UGUIClickHandler.Get(mItemView).RemoveAllHandler();
        }

        /// <summary>
        /// Sets the highlight before calling back, so the callback can use setSelectState to clear
        /// the other items' highlight; the callback has to be set before the first click.
        /// </summary>
        private bool onViewClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            mImgSelect.SetActive(true);
            mViewClickCallBack(this);
            return true;
        }

        public void addEvent()
        {
            // Adds with +=, so calling addEvent twice without removeEvent in between runs the
            // handler twice per click.
            UGUIClickHandler.Get(mItemView).onPointerClick += onViewClick;
        }

        public virtual void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing.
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
            mText = mText.TryDispose();
            mImgSelect = mImgSelect.TryDispose();
            mViewClickCallBack = mViewClickCallBack.TryDispose();
        }
    }
}
