/*
 * Shows the Steam control-scheme tip panel with a countdown and then lets a click close it.
 * SetParam fixes the delay and schedules OnShowClickTips for one second before the delay ends.
 * That callback swaps the text and hooks the click that hides the panel. Meanwhile OnLateUpdates,
 * added in Init, adds up elapsed time and writes the remaining whole seconds. Init must run before
 * SetParam, because SetParam writes to the text that Init looks up.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary>
    /// 弹出控制方式：键鼠方式和手柄方式
    /// </summary>
    public class SteamGuideControlPopTips : BasePanelAdapter
    {
        /// <summary>
        /// Countdown length in seconds. SetParam sets it and uses 4 when it is given 0.
        /// </summary>
        float delay_time = 0;
        protected float mDuration = 0f;
        /// <summary>
        /// Invoked once from OnHide and then cleared, so a second hide does not call it again.
        /// </summary>
        public Action CloseCallBack;
        private Text clickTipsTxt = null;
        private Transform mTopRightIcon;
        TimeoutInfo mTI_OnShowClickTips = null;
        public SteamGuideControlPopTips() : base()
        {
            this.SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_STEAM_CONTROL_POP_TIPS);
        }

        public override void Init()
        {
            Text keyimTxt = this.GetChildUIScript<Text>("keyim/textbj/Text");
            keyimTxt.SetTextById(20136);
            Text mouseTxt = this.GetChildUIScript<Text>("mouse/textbj/Text");
            mouseTxt.SetTextById(20137);

            clickTipsTxt = this.GetChildUIScript<Text>("TipsBg/TipsTxt");
            GlobalLogic.gTimer.AddUpdateHandler(OnLateUpdates);
        }
        private bool OnLateUpdates(float t)
        {
            if (clickTipsTxt != null)
            {
                mDuration += t;
                // Casting truncates toward zero: with delay_time 4 and 1.3 seconds elapsed, 2.7
                // shows as 2.
                int showtime = (int)(delay_time - mDuration);
                clickTipsTxt.SetText(showtime.ToString());
                // At zero or below, string 38 replaces the number and the handler removes itself,
                // so counting stops.
                if (showtime <= 0)
                {
                    clickTipsTxt.SetTextById(38); ;
                    GlobalLogic.gTimer.RemoveUpdateHandler(OnLateUpdates);
                }
            }
            return false;
        }

        private void OnShowClickTips(TimeoutInfo ti)
        {
            clickTipsTxt.SetTextById(38);
            // The panel becomes closable by a click only once this timeout fires.
            UGUIClickHandler.Get(m_go).onPointerClick += OnCloseView;
            mTI_OnShowClickTips = null;
        }

        public void SetParam(float time, int isLock, int descId)
        {
            if (time == 0)
            {
                delay_time = 4f;
            }
            else
            {
                delay_time = time;
            }

            clickTipsTxt.SetText(time.ToString());
            // Example: a time of 0 gives delay_time 4, so the click text and close handler arrive
            // after 3 seconds.
            float showClickTipsWaitTime = delay_time - 1;
            // Any pending timeout from an earlier SetParam is disposed before the new one is set.
            if (mTI_OnShowClickTips != null)
            {
                mTI_OnShowClickTips.TryDispose();
            }
            mTI_OnShowClickTips = GlobalLogic.gTimer.SetTimeout(OnShowClickTips, showClickTipsWaitTime);
        }
        public override void OnHide()
        {
            if (CloseCallBack != null)
            {
                CloseCallBack();
                CloseCallBack = null;
            }

        }
        private bool OnCloseView(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            HidePanel();
            return true;
        }

        #region dispose
        private bool mDisposed = false;
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            base.Dispose();
            if (m_go != null)
            {
                UGUIClickHandler.Get(m_go).RemoveAllHandler(true);
                m_go = m_go.TryDispose();
            }
            // Disposes the pending click-tip timeout, if any, along with the panel.
            mTI_OnShowClickTips = mTI_OnShowClickTips.TryDispose();
            CloseCallBack = CloseCallBack.TryDispose();
        }
        #endregion
    }
}
