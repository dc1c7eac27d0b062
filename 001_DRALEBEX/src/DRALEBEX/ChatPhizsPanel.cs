/*
 * Builds a scrollable grid of chat emoticon items and passes the id of a clicked one to a
 * callback. ChatPhizsPanel sets up a vertical scroll control in grid layout and starts hidden.
 * CreatPhizs makes one ChatPhizItem per row of the X_Phizs table, gives each the current
 * mClickPhiz, appends them and aligns the grid. Each item loads its prefab by id and, when
 * clicked, invokes its click action with its stored id. mClickPhiz must be set before CreatPhizs,
 * because each item takes the delegate when it is created.
 */
using System;
using TBL;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    /// <summary>
    /// One emoticon cell that owns a loaded GameObject and routes its pointer clicks to
    /// mClickAction with mStrId.
    /// </summary>
    class ChatPhizItem : IItemView, IDisposable, IResetable
    {
        GameObject mView;
        string mStrId;
        string mStrName;
        Action<string> mClickAction;

        public ChatPhizItem(string id, string des = null)
        {
            if (mView != null)
            {
                return;
            }

            mStrId = id;
            mStrName = des;

            // Loads the view by id through the LoadPrefab singleton; Container exposes its
            // transform to the scroll control.
            mView = SimpleSingleton<LoadPrefab>.Instance.loadPhizByID(id);
        }

        public Action<string> ClickAction
        {
            set
            {
                // Assigning null strips every click handler from the view, while a non-null value
                // subscribes onClickView.
                if (value == null)
                {
                    UGUIClickHandler.Get(mView).RemoveAllHandler(true);
                }
                else
                {
                    UGUIClickHandler.Get(mView).onPointerClick += onClickView;
                }
                mClickAction = value;
            }
        }

        /// <summary>
        /// Changes the id later passed to the callback without reloading the view.
        /// </summary>
        public string StrId
        {
            set
            {
                mStrId = value;
            }
        }

        public Transform Container
        {
            get
            {
                return mView.transform;
            }
        }

        public void Release()
        {
            Reset();
        }

        bool onClickView(GameObject obj, PointerEventData data)
        {
            // Returns false when there is no callback, so the click is not reported as handled.
            if (mClickAction == null)
            {
                return false;
            }

            mClickAction(mStrId);
            return true;
        }

        /// <summary>
        /// Clears the id, name and click handlers and then destroys the view object, so the cell
        /// cannot be shown again after Reset.
        /// </summary>
        public void Reset()
        {
            mView.SetActive(false);
            mStrId = null;
            mStrName = null;
            ClickAction = null;
            if (mView != null)
            {
                UGUIClickHandler.Get(mView).RemoveAllHandler(true);
            }
            UnityEngine.Object.Destroy(mView);
        }

        #region IDisposable Support
        private bool mDisposed = false;
        public virtual void Dispose()
        {
            // mDisposed makes repeated Dispose calls no-ops.
            if (mDisposed) return;
            mDisposed = true;
            if (mView != null)
            {
                UGUIClickHandler.Get(mView).RemoveAllHandler(true);
            }
            mView = mView.TryDispose();
            mClickAction = mClickAction.TryDispose();
        }
        #endregion
    }
    class ChatPhizsPanel : IDisposable
    {
        GameObject mView;

        List<ChatPhizItem> mListItem;
        UGUIScrollControlV mScrollControlV;

        public Action<string> mClickPhiz;

        public ChatPhizsPanel(GameObject v)
        {
            mView = v;
            mScrollControlV = mView.FindChildObj("ScrollRect").GetComponent<UGUIScrollControlV>();

            // Lays items out as a grid with 55 units of spacing on both axes.
            mScrollControlV.AlignType = UGUIScrollControlV.EItemPosition.E_GRID;
            mScrollControlV.spacingX = 55;
            mScrollControlV.spacingY = 55;
            // The panel starts hidden until SetActive(true) is called.
            SetActive(false);
        }

        public bool active
        {
            get
            {
                // Reports false once mView has been cleared, for example after OnDestroy.
                if (null == mView)
                {
                    return false;
                }
                return mView.activeSelf;
            }
        }

        public void CreatPhizs()
        {
            var phizs = TBL.X_Phizs.Data.list;
            foreach (var phiz in phizs)
            {
                var item = new ChatPhizItem(phiz.id, phiz.desciption);
                // Each item takes the delegate at this point, so reassigning mClickPhiz later does
                // not reach items already created.
                item.ClickAction = mClickPhiz;
                mScrollControlV.Append(item);
            }
            // Aligns the grid once, after every item has been appended.
            mScrollControlV.Align(12);
        }

        public void SetActive(bool b = false)
        {
            mView.SetActive(b);
        }

        /// <summary>
        /// Drops the references and disposes only the scroll control, whereas Dispose passes each
        /// field through TryDispose.
        /// </summary>
        public void OnDestroy()
        {
            mView = null;
            mListItem = null;
            if (mScrollControlV != null)
            {
                mScrollControlV.Dispose();
                mScrollControlV = null;
            }
            mClickPhiz = null;
        }

        #region IDisposable Support
        private bool mDisposed = false;
        public virtual void Dispose()
        {
            // The mDisposed guard stops a second Dispose from running the cleanup again.
            if (mDisposed) return;
            mDisposed = true;
            mView = mView.TryDispose();
            mListItem = mListItem.TryDispose();
            mScrollControlV = mScrollControlV.TryDispose();
            mClickPhiz = mClickPhiz.TryDispose();
        }
        #endregion
    }
}
