/*
 * Base for one settings sub-panel wrapped around a GameObject. onShow clears isChange and
 * activates the object. OnHide deactivates it, notifies SystemSetModel only if a subclass set
 * isChange while shown, then calls removeAllEvent. Dispose runs its body once, guarded by
 * mDisposed.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class BaseSystemSetSubPanel : IDisposable
    {
        protected GameObject mPanel;
        protected bool isChange;


        #region Dispose 方法

        private bool mDisposed = false;

        public BaseSystemSetSubPanel(GameObject o)
        {
            mPanel = o;
            // Init is called from this constructor, so a subclass override runs after mPanel is
            // set but before the subclass constructor body.
            Init();
        }

        public virtual void Init() { }
        public virtual void InitEvent() { }

        public virtual void OnHide()
        {
            mPanel.SetActive(false);
            sendChangeMsg();
            removeAllEvent();
        }

        public virtual void onShow()
        {
            isChange = false;
            mPanel.SetActive(true);
        }

        public virtual void removeAllEvent() { }
        public virtual void sendChangeMsg()
        {
            if (isChange)
                DRALEBEX.SystemSetModel.ins().sendMsgByType();
        }

        public virtual void Dispose()
        {
            if (!mDisposed)
                mDisposed = true;
            else
                return;

            mPanel = mPanel.TryDispose();
        }

        #endregion Dispose 方法
    }
}
