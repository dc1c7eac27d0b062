/*
 * Shows a buttonless text tip whose background grows with the text. OnShow reads m_params: [0] the
 * message, optional [1] a bool that arms an auto-close timeout, optional [2] a bool that shows the
 * icon and shifts the text, optional [3] a uint countdown. With a countdown, the timeout is
 * dropped and a per-update handler rewrites the message once per accumulated unit until it hides
 * the panel. Clicking the root hides the panel and runs the callback set through CloseCallBack,
 * while OnHide and Dispose unregister both timers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

namespace DRALEBEX
{
    public class PanelTipsMultiText : BasePanel
    {
        private Action closeCallback;
        private Text mNotice;
        private RectTransform mBgRect;

        private GameObject mSmallBg;
        private GameObject mIcon;

        private uint leftTime = 0;
        private float mTimer = 1;
        private string mNote = string.Empty;
        private TimeoutInfo CloseTimeOut;

        public PanelTipsMultiText()
        {
            this.panelType = EPanelType.ContentTips;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_TIPS_WITHOUT_BTN);
        }
        /// <summary>
        /// Write-only; the callback runs only after a click on the background, not when the timeout
        /// or countdown ends.
        /// </summary>
        public Action CloseCallBack
        {
            set { closeCallback = value; }
        }
        public override void Init()
        {
            mNotice = GetChildUIScript<Text>("SmallBg/Text");
            mSmallBg = FindChildObj("SmallBg");
            mBgRect = mSmallBg.transform as RectTransform;
            mIcon = FindChildObj("SmallBg/Icon");
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(m_go).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(OnClickBg);
        }

        /// <summary>
        /// 点击界面关闭
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OnClickBg(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            if (closeCallback != null)
                closeCallback();

            return true;
        }

        public override void OnShow()
        {
            m_tran.SetAsLastSibling();
            // m_params must hold at least one entry; a non-string first entry leaves mNote null.
            mNote = m_params[0] as string;
            mIcon.SetActive2(false);

            // Clearing any earlier timeout first means a repeated show does not inherit a pending
            // close from the previous one.
            GlobalLogic.gGlobalTimer.RemoveTimeout(Close);
            CloseTimeOut = null;

            if (m_params.Length > 1)
            {
                // The entry must be a boxed bool, since unboxing any other type throws
                // InvalidCastException.
                bool bIsCloseWithTimeT = (bool)m_params[1];
                if (bIsCloseWithTimeT)
                {
                    // Arms a timeout of 8 on the global timer; Close clears CloseTimeOut when it
                    // fires.
                    CloseTimeOut = GlobalLogic.gGlobalTimer.SetTimeout(Close, 8);
                }
            }


            bool bIsWithIcon = false;
            if (this.m_params.Length > 2)
            {
                bIsWithIcon = (bool)m_params[2];
                mIcon.SetActive2(bIsWithIcon);
            }

            leftTime = 0;
            // The entry must be a boxed uint exactly; a boxed int would fail to unbox.
            if (this.m_params.Length > 3)//倒计时
            {
                // leftTime is only set when params[3] is given; otherwise it stays zero.
                leftTime = (uint)m_params[3];
            }

            // A countdown overrides auto-close: the timeout armed above is removed, and mTimer
            // starts at 1 so the first update ticks at once, e.g. leftTime 5 shows 4 on the first
            // frame.
            if (leftTime > 0)
            {
                GlobalLogic.gGlobalTimer.RemoveTimeout(Close);
                this.mTimer = 1.0f;
                GlobalLogic.gTimer.AddUpdateHandler(UpdatePunishiTime);
            }

            // With the icon shown the text moves 40 to the right to make room for it.
            float noteLocalX = bIsWithIcon ? 40 : 0;
            mNotice.transform.SetLocalPositionX(noteLocalX);
            mNotice.text = mNote;
            // Background height is at least 120, otherwise text height plus 30, e.g. 150 → 180;
            // width is kept.
            float height = mNotice.preferredHeight > 120 ? mNotice.preferredHeight + 30 : 120f;
            mBgRect.sizeDelta = new Vector2(mBgRect.sizeDelta.x, height);
            mSmallBg.SetActive2(true);
        }

        /// <summary>
        /// 倒计时提示
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private bool UpdatePunishiTime(float t)
        {
            // t is accumulated and 1 is subtracted per tick, so leftover time carries into the
            // next tick.
            mTimer += t;
            if (mTimer >= 1.0f)
            {
                mTimer -= 1.0f;
                leftTime--;

                string noticeText = TimeUtil.FormatTime(leftTime);
                // mNote is used as a format string, so with a countdown it must hold a {0} slot
                // for the formatted time.
                noticeText = string.Format(mNote, noticeText);
                mNotice.text = noticeText;

                // leftTime is unsigned, so this holds only at exactly zero; the handler is
                // registered only when leftTime started above zero, so it reaches zero without
                // wrapping.
                if (leftTime <= 0)
                {
                    mTimer = 1.0f;
                    UIPanelManager.HidePanelByTypeFromStack(this, true);
                    return true;
                }
            }
            return false;
        }
        
        public override int GetPanelID()
        {
            return 40;
        }
        
        private void Close(TimeoutInfo f)
        {
            this.CloseTimeOut = null;
            UIPanelManager.HidePanelByTypeFromStack(this, true);
        }

        public override void OnHide()
        {
            // Both timers are removed on hide, so neither fires against a hidden panel.
            GlobalLogic.gGlobalTimer.RemoveTimeout(Close);
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdatePunishiTime);
        }

        public override void OnBack()
        {
        }

        public override void OnDestroy()
        {
            UGUIClickHandler.Get(m_go).RemoveAllHandler(true);
        }

        public override void Update()
        {
        }
        private bool mDisposed;
        public override void Dispose()
        {
            // The flag makes a second Dispose call return at once.
            if(this.mDisposed)
            {
                return;
            }
            this.mDisposed = true;
            UGUIClickHandler.Get(m_go).RemoveAllHandler(true);
            base.Dispose();
            GlobalLogic.gGlobalTimer.RemoveTimeout(Close);
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdatePunishiTime);
            this.CloseTimeOut = CloseTimeOut.TryDispose();
            this.closeCallback = closeCallback.TryDispose();
            mNotice = mNotice.TryDispose();
            mSmallBg = mSmallBg.TryDispose();
        }
    }
}
