/*
 * Drives a blocking wait panel whose visible parts depend on a mode code passed as the first show
 * parameter: a delayed spinner, an immediate spinner with background, a connecting note, a
 * reconnect progress bar, a custom text note, or a default note with the reconnect attempt count.
 * Init looks up the child objects once and registers the button click. OnShow reads optional
 * positional parameters (type, close callback, auto-close flag, button delay, button text id,
 * custom text id, auto-close time), schedules timeouts on the global timer, then ShowPanelContent
 * switches the children. OnHide removes the progress update handler and all three timeouts, and
 * Close runs the callback before hiding.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelWaitingView : BasePanelAdapter, IDisposable
    {



        /// <summary>
        /// Codes read from the first show parameter; NETWORK_DISCONNECTED has no case of its own in
        /// ShowPanelContent, so it and any unknown value take the default branch.
        /// </summary>
        public class WAITING_TYPE
        {
            /// <summary>
            /// 延迟显示菊花阻塞UI
            /// </summary>
            public const int WAITINGNET_MODE_DELAY = 0;
            /// <summary>
            /// 显示菊花阻塞UI
            /// </summary>
            public const int WAITINGNET_MODE = 1;
            /// <summary>
            /// 显示断开网络提示信息
            /// </summary>
            public const int NETWORK_DISCONNECTED = 2;
            /// <summary>
            /// 重连进度条
            /// </summary>
            public const int RECONNECTION_MODE = 4;
            /// <summary>
            /// 连接中阻塞界面
            /// </summary>
            public const int CONNECTING = 5;
            /// <summary>
            /// 自定义文本信息
            /// </summary>
            public const int CUSTOMIZE_MODE = 6;
        }

        /// <summary>
        /// Only assigned when a type parameter is passed; with an empty parameter list it keeps the
        /// previous show's value while the local type falls back to 0.
        /// </summary>
        public int CurType;
        private GameObject mIcon;
        private Slider progress;
        private Text progressValue;
        private GameObject loadingParticleEffect;
        private GameObject mNetWorkDisconnectedNote;
        private GameObject mWaitingIcon;
        private GameObject mBtn;
        private Text mBtnTip;
        /// <summary>
        /// Text id for CUSTOMIZE_MODE; Reset sets it to 0 on every show, and 0 means no custom note
        /// is applied.
        /// </summary>
        private int mContentId;
        private GameObject mBg;
        private Text mNote;


        /// <summary>
        /// Set from the second show parameter via an as-cast, so a non-Action value becomes null;
        /// Close invokes it before hiding.
        /// </summary>
        Action CloseCallBack;

        public PanelWaitingView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_WAITING);
        }

        public override void Init()
        {
            mBtn = FindChildObj("Btn");
            mIcon = FindChildObj("Image");
            mBg = FindChildObj("Bg");
            mWaitingIcon = FindChildObj("SelectedIcon");
            progress = GetChildUIScript<Slider>("Slider");
            progressValue = GetChildUIScript<Text>("ProgressValue");
            mNetWorkDisconnectedNote = FindChildObj("NetworkDisconnected");
            mNote = mNetWorkDisconnectedNote.GetChildUIScript<Text>("Text");
            mBtnTip = this.GetChildUIScript<Text>("Btn/Text");
            // The effect object is taken from the Loading_txFollow component on the slider, and
            // UpdateProgress slides it along with the bar.
            loadingParticleEffect = (progress as Component).gameObject.GetComponent<Loading_txFollow>().mLoadingTx;
            // Caching the delegate means the same instance is the one added, checked and removed
            // across ShowPanelContent, OnHide and Dispose.
            mUpdateProgress = UpdateProgress;

            (progress as Component).gameObject.SetActive2(false);
            (progressValue as Component).gameObject.SetActive2(false);

            UGUIClickHandler.Get(mBtn).onPointerClick += ClickBtn;
        }

        public override void OnHide()
        {
            // Hiding must stop the per-frame progress update and cancel the delayed spinner,
            // auto-close and button timeouts so none act on a hidden panel.
            if (GlobalLogic.gTimer.HaveUpdateHandler(mUpdateProgress))
            {
                GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateProgress);
            }

            GlobalLogic.gGlobalTimer.RemoveTimeout(ShowWaitingIcon);
            GlobalLogic.gGlobalTimer.RemoveTimeout(Close);
            GlobalLogic.gGlobalTimer.RemoveTimeout(ShowBtnDelay);
        }

        public override void OnShow()
        {
            // Runs first so the button starts hidden and any earlier button timeout is gone; the
            // button only reappears if parameter 3 schedules it again.
            Reset();
            int type = 0;
            //提示界面类型
            if (m_params.Length > 0)
            {
                // These are unboxing casts, so each slot must hold exactly the expected type; for
                // example passing the int 2 in slot 3, which is unboxed as float, throws
                // InvalidCastException.
                type = (int)m_params[0];
                CurType = type;
            }

            //关闭时的回调
            if (m_params.Length > 1)
            {
                CloseCallBack = m_params[1] as Action;
            }

            //定时自动关闭
            if (m_params.Length > 2)
            {
                bool close = (bool)m_params[2];
                // Any earlier auto-close is cancelled even when the flag is false, so a re-show
                // with false stops a pending close.
                GlobalLogic.gGlobalTimer.RemoveTimeout(Close);
                if (close)
                {
                    // Slot 6 is only read when at least seven parameters exist; a missing slot or
                    // 0 uses GameConfig.AUTO_CLOSE_WAITING_PANEL, e.g. three parameters with true
                    // close after the default time.
                    int time = m_params.Length > 6 ? (int)m_params[6] : 0;
                    if (time == 0)
                    {
                        time = GameConfig.AUTO_CLOSE_WAITING_PANEL;
                    }
                    GlobalLogic.gGlobalTimer.SetTimeout(Close, time);
                }
            }

            //延迟显示按钮
            if (m_params.Length > 3)
            {
                float secs = (float)m_params[3];
                GlobalLogic.gGlobalTimer.RemoveTimeout(ShowBtnDelay);
                // A negative delay leaves the button hidden; 0 or more schedules ShowBtnDelay.
                if (secs >= 0)
                {
                    GlobalLogic.gGlobalTimer.SetTimeout(ShowBtnDelay, secs);
                }
            }

            //按钮文字
            if (m_params.Length > 4)
            {
                int id = (int)m_params[4];
                mBtnTip.SetTextById(id);
            }


            //自定义信息输入框
            if (m_params.Length > 5)
            {
                mContentId = (int)m_params[5];
            }

            // Moving to the last sibling makes the panel render above its sibling UI so it blocks
            // input.
            m_go.transform.SetAsLastSibling();
            // The spinner is turned on here for every mode; the delayed mode below switches it off
            // again.
            mWaitingIcon.gameObject.SetActive2(true);
            //显示面板内容部分
            ShowPanelContent(type);
        }

        void ShowPanelContent(int type)
        {
            switch (type)
            {
                case WAITING_TYPE.WAITINGNET_MODE_DELAY:
                    {
                        (progress as Component).gameObject.SetActive2(false);
                        (progressValue as Component).gameObject.SetActive2(false);
                        mNetWorkDisconnectedNote.SetActive2(false);
                        mWaitingIcon.SetActive2(false);
                        mBg.SetActive2(false);
                        // Spinner and background appear only after this 2f delay; if the panel is
                        // hidden first, OnHide cancels the timeout and they never appear.
                        GlobalLogic.gGlobalTimer.SetTimeout(ShowWaitingIcon, 2f);
                    }
                    break;
                case WAITING_TYPE.RECONNECTION_MODE:
                    {

                        transform.SetAsLastSibling();
                        (progress as Slider).value = 0;
                        (progress as Component).gameObject.SetActive2(true);
                        (progressValue as Component).gameObject.SetActive2(true);
                        mNetWorkDisconnectedNote.SetActive2(true);
                        // StartFrame is the baseline for the progress ratio, so it is captured
                        // when reconnect mode starts.
                        executesFrame = 0;
                        StartFrame = FrameInfo.CurFrame;
                        // The check avoids registering the handler twice when reconnect mode is
                        // shown again while it is still running.
                        if (!GlobalLogic.gTimer.HaveUpdateHandler(mUpdateProgress))
                        {
                            GlobalLogic.gTimer.AddUpdateHandler(mUpdateProgress);
                        }
                        mNote.SetTextById(6003);
                    }
                    break;
                case WAITING_TYPE.CONNECTING:
                    {
                        (progress as Component).gameObject.SetActive2(false);
                        (progressValue as Component).gameObject.SetActive2(false);
                        mNetWorkDisconnectedNote.SetActive2(true);
                        mNote.SetTextById(6009);
                    }
                    break;
                case WAITING_TYPE.WAITINGNET_MODE:
                    {
                        (progress as Component).gameObject.SetActive2(false);
                        (progressValue as Component).gameObject.SetActive2(false);
                        mNetWorkDisconnectedNote.SetActive2(false);
                        mWaitingIcon.SetActive2(true);
                        mBg.SetActive2(true);
                    }
                    break;
                case WAITING_TYPE.CUSTOMIZE_MODE:
                    {
                        // With no content id this mode changes nothing, so children keep the
                        // visibility left from Init or the previous show.
                        if (mContentId > 0)
                        {
                            mNetWorkDisconnectedNote.SetActive2(true);
                            mNote.SetTextById(mContentId);
                        }
                    }
                    break;
                default:
                    {
                        (progress as Component).gameObject.SetActive2(false);
                        (progressValue as Component).gameObject.SetActive2(false);
                        mNetWorkDisconnectedNote.SetActive2(true);
                        // The note is formatted with the current attempt count and the fixed
                        // maximum.
                        int count = GameLogic.Instance.mReconnector.ReconnectCount;
                        mNote.SetTextById(6001,
                            count.ToString(),
                            ReconnectLogic.RECONNECT_MAX_COUNT.ToString());
                    }
                    break;
            }
        }

        void ShowWaitingIcon(TimeoutInfo t)
        {
            // Guards against the timeout firing after Dispose has cleared these fields.
            if (null != mWaitingIcon && null != mBg)
            {
                mBg.SetActive2(true);
                mWaitingIcon.SetActive2(true);
            }
        }

        int executesFrame;
        int StartFrame = 0;
        Func<float, bool> mUpdateProgress;
        /// <summary>
        /// Progress is the share of frames covered from StartFrame toward the server frame:
        /// StartFrame 100, CurFrame 150, ServerFrame 200 gives 50/100 = 0.5, so the bar sits at
        /// half and the text shows 50.
        /// </summary>
        bool UpdateProgress(float t)
        {
            if (IsOpen() && progress != null && (progress as Component).gameObject.activeSelf)
            {
                int curFrame = FrameInfo.CurFrame;
                int endFrame = FrameInfo.ServerFrame;
                float percent = 0f;
                float totalFrame = endFrame - StartFrame;
                // When the server frame equals the start frame there is nothing to catch up, and
                // 1.0 is used instead of dividing by zero.
                if (totalFrame == 0)
                {
                    percent = 1.0f;
                }
                else
                {
                    percent = (curFrame - StartFrame) / totalFrame;
                }
                if (progress != null)
                {
                    progress.value = percent;
                }

                if (progressValue != null)
                {
                    // The cast truncates, so 0.999 shows as 99 rather than 100.
                    string value = ((int)(percent * 100)).ToString();
                    progressValue.SetTextById(7010, value);
                }


                if (loadingParticleEffect != null)
                {
                    var pos = loadingParticleEffect.transform.localPosition;
                    // Maps 0..1 to a local x of -431..431 centred on 0; percent 0.25 gives 862 *
                    // -0.25 = -215.5.
                    pos.x = 862 * (percent - 0.5f);
                    loadingParticleEffect.transform.localPosition = pos;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the note text directly with a literal string instead of a text id.
        /// </summary>
        public void ReSetNote(string msg)
        {
            if (null != mNote)
            {
                mNote.text = msg;
            }
        }

        bool mDisposed = false;
        public override void Dispose()
        {
            // The flag makes a second Dispose call return at once, so handlers are removed and
            // fields cleared only once.
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }

            if (GlobalLogic.gTimer.HaveUpdateHandler(mUpdateProgress))
            {
                GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateProgress);
            }

            UGUIClickHandler.Get(mBtn).RemoveAllHandler(true);
            GlobalLogic.gGlobalTimer.RemoveTimeout(ShowWaitingIcon);
            GlobalLogic.gGlobalTimer.RemoveTimeout(ShowBtnDelay);
            // Each field is reassigned from TryDispose so later null checks, such as in
            // ShowWaitingIcon, see the result.
            mIcon = mIcon.TryDispose();
            progress = progress.TryDispose();
            progressValue = progressValue.TryDispose();
            loadingParticleEffect = loadingParticleEffect.TryDispose();
            mNetWorkDisconnectedNote = mNetWorkDisconnectedNote.TryDispose();
            mWaitingIcon = mWaitingIcon.TryDispose();
            mNote = mNote.TryDispose();
            mUpdateProgress = mUpdateProgress.TryDispose();
            CloseCallBack = CloseCallBack.TryDispose();
        }

        private bool Rotate(float t)
        {
            mIcon.transform.Rotate(-Vector3.forward * t * 180f);
            return false;
        }

        private void ShowBtnDelay(TimeoutInfo t)
        {
            mBtn.SetActive2(true);
        }

        private bool ClickBtn(UnityEngine.GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Close ignores its timeout argument, so the click path passes null.
            Close(null);
            return true;
        }

        private void Close(TimeoutInfo t)
        {
            // The callback only runs while the panel is open.
            if (IsOpen())
            {
                if (CloseCallBack != null)
                {
                    CloseCallBack();
                }
                HidePanel(true);
            }
        }

        /// <summary>
        /// Per-show state: clears the custom id, hides the button and cancels its pending timeout.
        /// </summary>
        void Reset()
        {
            mContentId = 0;
            mBtn.SetActive2(false);
            GlobalLogic.gGlobalTimer.RemoveTimeout(ShowBtnDelay);
        }
    }
}
