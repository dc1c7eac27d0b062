/*
 * Shows a two-button confirmation tip. Its title, body text, button labels and button actions come
 * from a PanelTipsWithTwoBtnParam passed as the first show parameter. Init looks up the child
 * widgets by path, and InitEvent hooks both buttons to click handlers, so Init must run before
 * InitEvent and OnShow. OnShow fills the widgets and copies the two callbacks into fields. A click
 * on either button hides the panel through UIPanelManager and then runs the matching callback.
 * Dispose and OnDestroy both strip the click handlers, and only Dispose releases the parameter
 * object.
 */
namespace DRALEBEX
{
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class PanelSmallTipsWithTwoBtn : BasePanel
    {
        private Action mLeftBtnCallBack;
        private Action mRightBtnCallBack;
        private GameObject mBtnLeft;
        private GameObject mBtnRight;
        private Transform mRightTopIcon;
        private Text mBtnLeftTip;
        private Text mBtnRightTip;
        private Text mContext;
        private Text mTitle;
        private StateEnum.PanelTipsWithTwoBtnParam param;
        /// <summary>
        /// Set by the first Dispose call. Later calls skip the whole teardown, so param.Release
        /// runs at most once per instance.
        /// </summary>
        private bool mDisposed;

        public PanelSmallTipsWithTwoBtn()
        {
            this.panelType = EPanelType.Content;
            base.SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_TIPS_WITH_TWO_BTN);
        }

        /// <summary>
        /// The panel is hidden before the callback runs, so anything the callback shows comes after
        /// the hide call. It returns true whether or not a callback was supplied.
        /// </summary>
        private bool ClickLeftBtn(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            if (this.mLeftBtnCallBack != null)
            {
                this.mLeftBtnCallBack();
            }
            return true;
        }

        /// <summary>
        /// Same order as ClickLeftBtn: hide first, then run the right callback if one is set.
        /// </summary>
        private bool ClickRightBtn(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            if (this.mRightBtnCallBack != null)
            {
                this.mRightBtnCallBack();
            }
            return true;
        }

        public override void Dispose()
        {
            if (this.mDisposed)
            {
            }
            else
            {
                this.mDisposed = true;
                base.Dispose();
                // Handlers are removed before the widget references are passed to TryDispose,
                // while mBtnLeft and mBtnRight still hold their objects.
                UGUIClickHandler.Get(this.mBtnLeft).RemoveAllHandler(true);
                UGUIClickHandler.Get(this.mBtnRight).RemoveAllHandler(true);
                this.mLeftBtnCallBack = DisposeExt.TryDispose<Action>(this.mLeftBtnCallBack);
                this.mRightBtnCallBack = DisposeExt.TryDispose<Action>(this.mRightBtnCallBack);
                this.mBtnLeft = DisposeExt.TryDispose<GameObject>(this.mBtnLeft);
                this.mBtnRight = DisposeExt.TryDispose<GameObject>(this.mBtnRight);
                this.mBtnLeftTip = DisposeExt.TryDispose<Text>(this.mBtnLeftTip);
                this.mBtnRightTip = DisposeExt.TryDispose<Text>(this.mBtnRightTip);
                this.mContext = DisposeExt.TryDispose<Text>(this.mContext);
                this.mTitle = DisposeExt.TryDispose<Text>(this.mTitle);
                // param is only assigned in OnShow, so a panel disposed before being shown with
                // parameters skips Release.
                if (this.param != null)
                {
                    this.param.Release();
                }
            }
        }

        public override int GetPanelID()
        {
            return 0x2b;
        }

        public override void Init()
        {
            this.mBtnLeftTip = base.GetChildUIScript<Text>("Bg/Btns/BtnLeft/Text");
            this.mBtnRightTip = base.GetChildUIScript<Text>("Bg/Btns/BtnRight/Text");
            this.mRightTopIcon = base.FindChild("Bg/RightIcon");
            this.mBtnLeft = base.FindChildObj("Bg/Btns/BtnLeft");
            this.mBtnRight = base.FindChildObj("Bg/Btns/BtnRight");
            this.mContext = base.GetChildUIScript<Text>("Bg/Text");
            this.mTitle = base.GetChildUIScript<Text>("Bg/root/TopText");
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(this.mBtnLeft).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.ClickLeftBtn);
            UGUIClickHandler.Get(this.mBtnRight).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.ClickRightBtn);
        }

        public override void OnBack()
        {
        }

        /// <summary>
        /// Unlike Dispose, this only drops the click handlers and the two callbacks. The widgets
        /// and param are left for Dispose to handle.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(this.mBtnLeft).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.mBtnRight).RemoveAllHandler(true);
            this.mRightBtnCallBack = null;
            this.mLeftBtnCallBack = null;
        }

        public override void OnHide()
        {
        }

        public override void OnShow()
        {
            // Without parameters nothing is refilled, and the panel keeps the texts and callbacks
            // from its previous show.
            if ((base.m_params != null) && (base.m_params.Length != 0))
            {
                this.param = base.m_params[0] as StateEnum.PanelTipsWithTwoBtnParam;
                this.mLeftBtnCallBack = this.param.BtnLeftCallBack;
                this.mRightBtnCallBack = this.param.BtnRightCallBack;
                this.mBtnLeftTip.SetText(this.param.LeftBtnTip);
                this.mBtnRightTip.SetText(this.param.RightBtnTip);
                this.mContext.SetText(this.param.Content);
                RectTransform transform = this.mContext.transform as RectTransform;
                float preferredWidth = this.mContext.preferredWidth;
                // The body text box takes its preferred width, capped at 490 units, and keeps its
                // height. A preferred width of 620 gives 490, and one of 300 stays 300.
                preferredWidth = (preferredWidth <= 490f) ? preferredWidth : 490f;
                transform.sizeDelta = new Vector2(preferredWidth, transform.sizeDelta.y);
                this.mTitle.SetTextByUpperChar(this.param.Title);
                // A button whose label is null or empty is hidden, so passing only one label
                // yields a single-button tip.
                this.mBtnLeft.SetActive2(!string.IsNullOrEmpty(this.param.LeftBtnTip));
                this.mBtnRight.SetActive2(!string.IsNullOrEmpty(this.param.RightBtnTip));
            }
        }

        public override void Update()
        {
        }
    }
}
