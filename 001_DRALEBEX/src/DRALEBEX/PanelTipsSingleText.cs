/*
 * Shows a short text tip on top of the other panels. A click on its Bg child or a timeout of 2 on
 * GlobalLogic.gTimer hides it. Each OnShow replaces the text and restarts the timeout, so the tip
 * stays up for 2 units after the latest show, and OnHide cancels a pending timeout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    /// <summary>
    /// 带文字的 响应点击所有界面的弹出框
    /// </summary>
    public class PanelTipsSingleText : BasePanel
    {
        private GameObject mBg;
        private GameObject mBackGround;

        private Text text;

        private CanvasGroup mCanvasGroup;

        public PanelTipsSingleText()
        {
            this.panelType = EPanelType.ContentTips;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_TIPS_WITH_TEXT);
        }

        public override void Init()
        {
            this.mBg = FindChildObj("Image");
            this.text = GetChildUIScript<Text>("Image/Text");
            this.mBackGround = FindChildObj("Bg");
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(this.mBackGround).onPointerClick += OnBackGroundClick;
        }

        private Vector3 mOriginalPos = Vector3.zero;
        private TimeoutInfo FadeCanvasGrounpTimeoutInfo;
        public override void OnShow()
        {
            // SetAsLastSibling draws the tip above its sibling panels.
            m_tran.SetAsLastSibling();
            // A non-string first entry yields null text.
            string tipText = m_params[0] as string;
            // Deactivating then activating makes Unity run OnDisable and OnEnable on the root's
            // components even when it was already visible.
            m_go.SetActive2(false);
            m_go.SetActive2(true);
            text.SetText(tipText);

            // Removing first keeps only one pending timeout when the tip is shown again before it
            // expires.
            GlobalLogic.gTimer.RemoveTimeout(FadeCanvasGrounp);
            FadeCanvasGrounpTimeoutInfo = GlobalLogic.gTimer.SetTimeout(FadeCanvasGrounp, 2);
        }

        private void FadeCanvasGrounp(TimeoutInfo t)
        {
            // Cleared before hiding, so the field never points at a timeout that has already
            // fired.
            FadeCanvasGrounpTimeoutInfo = null;
            UIPanelManager.HidePanelByTypeFromStack(this, true);
        }

        private bool OnBackGroundClick(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            return true;
        }
        
        public override int GetPanelID()
        {
            return 41;
        }

        public override void OnHide()
        {
            GlobalLogic.gTimer.RemoveTimeout(FadeCanvasGrounp);
        }

        public override void OnBack()
        {
        }

        public override void OnDestroy()
        {
        }

        public override void Update()
        {
        }
        private bool mDisposed;
        public override void Dispose()
        {
            // The flag makes repeated calls return immediately.
            if(this.mDisposed)
            {
                return;
            }
            this.mDisposed = true;
            base.Dispose();
            this.FadeCanvasGrounpTimeoutInfo = FadeCanvasGrounpTimeoutInfo.TryDispose();
            UGUIClickHandler.Get(this.mBackGround).RemoveAllHandler(true);
            this.mBg = this.mBg.TryDispose();
            this.text = this.text.TryDispose();
            this.mCanvasGroup = this.mCanvasGroup.TryDispose();
        }
    }
}
