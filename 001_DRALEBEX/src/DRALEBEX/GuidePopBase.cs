using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// What the guide's pop-ups (GuideDialog, BattleGuidePopTips, GuideBaseControlPopTips) share:
    /// OnCloseView closes them on a click, closing runs CloseCallBack once, and Dispose lets go of
    /// the click handlers, the object, the close timeout and the callback.
    /// </summary>
    public abstract class GuidePopBase : BasePanelAdapter
    {
        public Action CloseCallBack;
        protected TimeoutInfo mTI_CanClose = null;

        protected bool OnCloseView(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            HidePanel();
            return true;
        }

        public override void OnHide()
        {
            if (CloseCallBack != null)
            {
                Action callBack = CloseCallBack;
                CloseCallBack = null;
                callBack();
            }
        }

        /// <summary>
        /// Runs in Dispose before the object is let go of.
        /// </summary>
        protected virtual void OnDispose()
        {
        }

        private bool mDisposed = false;
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            base.Dispose();
            OnDispose();
            if (m_go != null)
            {
                UGUIClickHandler.Get(m_go).RemoveAllHandler(true);
                m_go = m_go.TryDispose();
            }
            mTI_CanClose = mTI_CanClose.TryDispose();
            CloseCallBack = null;
        }
    }
}
