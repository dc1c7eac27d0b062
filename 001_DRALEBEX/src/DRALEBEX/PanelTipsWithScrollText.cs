/*
 * Shows a scrollable note with a title and a close button, taking plain positional show parameters
 * instead of a param object. OnShow reads the note text, the title and an optional close callback
 * from m_params. The close button hides the panel, and OnHide runs the callback if one was
 * supplied. Dispose tears down once, guarded by mDisposed, while OnDestroy only removes the close
 * button's handlers.
 */
namespace DRALEBEX
{
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class PanelTipsWithScrollText : BasePanel
    {
        private Text mTopTitle;
        private Text mNote;
        private GameObject mBtnClose;
        /// <summary>
        /// Runs on every hide, not just on close-button clicks, so hiding the panel any other way
        /// also fires it.
        /// </summary>
        private Action mCloseCallback;
        private GameObject mRightTopIcon;
        private bool mDisposed;

        public PanelTipsWithScrollText()
        {
            this.panelType = EPanelType.ContentTips;
            base.SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_TIPS_WITH_SCROLL_TEXT);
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
                UGUIClickHandler.Get(this.mBtnClose).RemoveAllHandler(true);
                this.mTopTitle = DisposeExt.TryDispose<Text>(this.mTopTitle);
                this.mNote = DisposeExt.TryDispose<Text>(this.mNote);
                this.mBtnClose = DisposeExt.TryDispose<GameObject>(this.mBtnClose);
                this.mCloseCallback = DisposeExt.TryDispose<Action>(this.mCloseCallback);
            }
        }

        public override int GetPanelID()
        {
            return 0x2a;
        }

        public override void Init()
        {
            this.mTopTitle = base.GetChildUIScript<Text>("Image/root/Title");
            this.mNote = base.GetChildUIScript<Text>("Image/GameObject/Text");
            this.mBtnClose = base.FindChildObj("Image/BtnClose");
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(this.mBtnClose).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.Close);
        }

        private bool Close(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            return true;
        }

        public override void OnBack()
        {
        }

        /// <summary>
        /// Only the click handlers are removed here. The text fields and the callback stay until
        /// Dispose.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(this.mBtnClose).RemoveAllHandler(true);
        }

        public override void OnHide()
        {
            if (this.mCloseCallback != null)
            {
                this.mCloseCallback();
            }
        }

        public override void OnShow()
        {
            string str = string.Empty;
            // Clearing here keeps a callback from an earlier show from carrying over into this
            // one.
            this.mCloseCallback = null;
            // Moving the panel to the last sibling makes Unity draw it above its sibling panels.
            this.m_tran.SetAsLastSibling();
            // Params are positional: [0] is the note text, [1] the title and [2] the callback. A
            // non-string at position 0 or 1 becomes null through the as cast.
            if (base.m_params != null)
            {
                if (1 <= base.m_params.Length)
                {
                    str = base.m_params[0] as string;
                    this.mNote.SetText(str);
                }
                if (2 <= base.m_params.Length)
                {
                    str = base.m_params[1] as string;
                    this.mTopTitle.SetTextByUpperChar(str);
                }
                if (3 <= base.m_params.Length)
                {
                    // The callback is set only when a third param is given. With one or two
                    // params, no callback runs on hide.
                    this.mCloseCallback = base.m_params[2] as Action;
                }
            }
        }

        public override void Update()
        {
        }
    }
}
