/*
 * Shows a battle guide tip's message and optional image, then has a click on the panel's root
 * object call OnCloseView.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary>
    /// A guide tip in battle: a message and an optional image; a click closes it and runs the
    /// close action once.
    /// </summary>
    public class BattleGuidePopTips : GuidePopBase
    {
        private RawImage mRawImg;
        private Text mMsgTxt;

        public BattleGuidePopTips() : base()
        {
            this.SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_BATTLE_GUIDE_POP_TIPS);
        }

        public override void Init()
        {
            mRawImg = this.GetChildUIScript<RawImage>("RawImg");
            mMsgTxt = this.GetChildUIScript<Text>("TipsBg/TipsTxt");
        }

        public void ShowTips(string msg, string imgName, Action closeCallBack)
        {
            // The close action is stored before the click handler is wired.
            CloseCallBack = closeCallBack;
            if (mMsgTxt != null)
            {
                mMsgTxt.SetText(msg);
            }
            // With no image name, the raw image keeps the texture it already shows.
            if (!string.IsNullOrEmpty(imgName))
            {
                UIGlobalFunction.Instance.LoadHotterTexture(mRawImg, UIPanelPrefabPathConfig.UI_GUIDE_RAW_IMG + imgName);
            }
            // Clearing the handlers first keeps a second ShowTips call from subscribing
            // OnCloseView twice.
            UGUIClickHandler.Get(m_go).RemoveAllHandler(true);
            UGUIClickHandler.Get(m_go).onPointerClick += OnCloseView;
        }
    }
}
