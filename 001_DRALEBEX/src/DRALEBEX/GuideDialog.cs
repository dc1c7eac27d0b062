using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary>
    /// The guide's picture dialog: an image and a line of text. A click closes it once duration
    /// seconds have passed (at once when duration is 0); closing runs CloseCallBack once.
    /// </summary>
    public class GuideDialog : GuidePopBase
    {
        private RawImage mRawImg;
        private Text mDescTxt;

        public GuideDialog() : base()
        {
            this.SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_GUIDE_DIALOG);
        }

        public override void Init()
        {
            mRawImg = this.GetChildUIScript<RawImage>("RawImg");
            mDescTxt = this.GetChildUIScript<Text>("Desc/Text");
        }

        public void SetRawImg(string rawName, int descId, int duration)
        {
            if (!string.IsNullOrEmpty(rawName))
            {
                UIGlobalFunction.Instance.LoadHotterTexture(mRawImg, UIPanelPrefabPathConfig.UI_GUIDE_RAW_IMG + rawName);
            }
            if (mDescTxt != null)
            {
                mDescTxt.SetTextById(descId);
            }
            mTI_CanClose = mTI_CanClose.TryDispose();
            UGUIClickHandler.Get(m_go).RemoveAllHandler(true);
            if (duration <= 0)
            {
                UGUIClickHandler.Get(m_go).onPointerClick += OnCloseView;
            }
            else
            {
                mTI_CanClose = GlobalLogic.gTimer.SetTimeout(OnCanClose, duration);
            }
        }

        private void OnCanClose(TimeoutInfo ti)
        {
            mTI_CanClose = null;
            UGUIClickHandler.Get(m_go).onPointerClick += OnCloseView;
        }
    }
}
