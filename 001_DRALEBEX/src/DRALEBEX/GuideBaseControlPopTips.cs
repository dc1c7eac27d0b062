using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary>
    /// The guide's control tip: a title, a description and an optional image, with a countdown of
    /// duration seconds (4 when 0). A locked tip can be closed by a click only when the countdown
    /// ends; an unlocked one at any time. Closing runs CloseCallBack once.
    /// </summary>
    public class GuideBaseControlPopTips : GuidePopBase
    {
        private Text mTitleTxt;
        private Text mDescTxt;
        private Text mClickTipsTxt;
        private RawImage mRawImg;
        private float mDelayTime = 0;
        private float mDuration = 0;

        public GuideBaseControlPopTips() : base()
        {
            this.SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_BASE_CONTROL_POP_TIPS);
        }

        public override void Init()
        {
            mTitleTxt = this.GetChildUIScript<Text>("Title/Text");
            mDescTxt = this.GetChildUIScript<Text>("Desc/Text");
            mClickTipsTxt = this.GetChildUIScript<Text>("TipsBg/TipsTxt");
            mRawImg = this.GetChildUIScript<RawImage>("RawImg");
        }

        /// <summary>
        /// type is the guide step that opened the tip; the texts come from titleId and descId.
        /// </summary>
        public void SetParam(E_GuideType type, int duration, int isLock, int titleId, int descId, string rawName)
        {
            mDelayTime = duration == 0 ? 4f : duration;
            mDuration = 0;
            if (mTitleTxt != null)
            {
                mTitleTxt.SetTextById(titleId);
            }
            if (mDescTxt != null)
            {
                mDescTxt.SetTextById(descId);
            }
            if (!string.IsNullOrEmpty(rawName))
            {
                UIGlobalFunction.Instance.LoadHotterTexture(mRawImg, UIPanelPrefabPathConfig.UI_GUIDE_RAW_IMG + rawName);
            }

            mTI_CanClose = mTI_CanClose.TryDispose();
            GlobalLogic.gTimer.RemoveUpdateHandler(OnLateUpdates);
            UGUIClickHandler.Get(m_go).RemoveAllHandler(true);
            if (isLock != 0)
            {
                GlobalLogic.gTimer.AddUpdateHandler(OnLateUpdates);
                mTI_CanClose = GlobalLogic.gTimer.SetTimeout(OnCanClose, mDelayTime);
            }
            else
            {
                OnCanClose(null);
            }
        }

        private bool OnLateUpdates(float t)
        {
            if (mClickTipsTxt != null)
            {
                mDuration += t;
                int showtime = (int)(mDelayTime - mDuration);
                if (showtime > 0)
                {
                    mClickTipsTxt.SetText(showtime.ToString());
                }
                else
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(OnLateUpdates);
                }
            }
            return false;
        }

        private void OnCanClose(TimeoutInfo ti)
        {
            mTI_CanClose = null;
            if (mClickTipsTxt != null)
            {
                mClickTipsTxt.SetTextById(38);
            }
            UGUIClickHandler.Get(m_go).onPointerClick += OnCloseView;
        }

        protected override void OnDispose()
        {
            GlobalLogic.gTimer.RemoveUpdateHandler(OnLateUpdates);
        }
    }
}
