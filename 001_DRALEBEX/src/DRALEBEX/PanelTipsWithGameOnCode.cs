/*
 * Shows a tournament code prompt filled from a PanelTipsGameOnInputCodeParam given as the first
 * show parameter. The prompt holds a message, the tournament title, localized labels and an
 * optional code input field. Init finds the widgets by path, and InitEvent wires the Enter button
 * to OnJoin and the background object to Close. When the input field is in use, OnJoin refuses an
 * empty code with a tip. Otherwise it hides the panel and passes the field's text to the
 * parameter's BtnOkAction. OnDestroy routes into Dispose, and the mDisposed flag makes Dispose run
 * only once.
 */
namespace DRALEBEX
{
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class PanelTipsWithGameOnCode : BasePanel
    {
        private Text mTextDescribe;
        private Text mTextNameTips;
        private Text mTextName;
        private Text mTextCode;
        private Text mTextPlaceHold;
        private Text mTextTap;
        private GameObject mInputObject;
        private UGUIInputFieldExtern mInputCode;
        private GameObject mBtnJoin;
        private GameObject mBtnBG;
        private Action<string> callback;
        private StateEnum.PanelTipsGameOnInputCodeParam param;
        /// <summary>
        /// Set on the first Dispose. Because OnDestroy also calls Dispose, this flag stops the
        /// teardown and param.Release from running twice.
        /// </summary>
        private bool mDisposed;

        public PanelTipsWithGameOnCode()
        {
            this.panelType = EPanelType.ContentTips;
            base.SetPanelPrefabPath("UI/UIpanel/Tips/Prefab/PanelGameOnCode");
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
                UGUIClickHandler.Get(this.mBtnJoin).RemoveAllHandler(true);
                UGUIClickHandler.Get(this.mBtnBG).RemoveAllHandler(true);
                this.mTextPlaceHold = DisposeExt.TryDispose<Text>(this.mTextPlaceHold);
                this.mTextTap = DisposeExt.TryDispose<Text>(this.mTextTap);
                this.mBtnJoin = DisposeExt.TryDispose<GameObject>(this.mBtnJoin);
                this.mBtnBG = DisposeExt.TryDispose<GameObject>(this.mBtnBG);
                this.mInputCode = DisposeExt.TryDispose<UGUIInputFieldExtern>(this.mInputCode);
                if (this.param != null)
                {
                    this.param.Release();
                }
            }
        }

        public override int GetPanelID()
        {
            return 0x41;
        }

        public override void Init()
        {
            this.mTextDescribe = base.GetChildUIScript<Text>("Root/Content/Message");
            this.mTextNameTips = base.GetChildUIScript<Text>("Root/TopItem/NameTips");
            this.mTextName = base.GetChildUIScript<Text>("Root/TopItem/Name");
            this.mInputObject = base.FindChildObj("Root/Content/Code");
            this.mTextPlaceHold = base.GetChildUIScript<Text>("Root/Content/Code/PlaceHolderText");
            this.mTextTap = base.GetChildUIScript<Text>("TapText/Message");
            this.mTextCode = base.GetChildUIScript<Text>("Root/Content/Code/Text");
            // The input component is read from the Code object found just above, so that lookup
            // has to succeed first.
            this.mInputCode = this.mInputObject.GetComponent<UGUIInputFieldExtern>();
            this.mBtnJoin = base.FindChildObj("Root/Enter");
            this.mBtnBG = base.FindChildObj("GameOnCodeBG");
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(this.mBtnJoin).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.OnJoin);
            // Clicking the background closes the panel without running the callback.
            UGUIClickHandler.Get(this.mBtnBG).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.Close);
        }

        private bool Close(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            return true;
        }

        /// <summary>
        /// Returning false keeps the panel open while a visible input is still empty, and shows a
        /// tip looked up by string id. When the input is hidden, the check is skipped and the
        /// callback gets the field's text, which OnShow reset to empty.
        /// </summary>
        private bool OnJoin(GameObject obj, PointerEventData data)
        {
            if (this.param.showInputField && string.IsNullOrEmpty(this.mInputCode.text))
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(0x2b57));
                return false;
            }
            // The panel leaves the stack before the callback receives the code.
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            if (this.callback != null)
            {
                this.callback(this.mInputCode.text);
            }
            return true;
        }

        public override void OnBack()
        {
        }

        public override void OnDestroy()
        {
            this.Dispose();
        }

        public override void OnHide()
        {
        }

        public override void OnShow()
        {
            // Without parameters nothing is refilled, and the previous param and callback stay in
            // place.
            if ((base.m_params != null) && (base.m_params.Length != 0))
            {
                this.param = base.m_params[0] as StateEnum.PanelTipsGameOnInputCodeParam;
                this.callback = this.param.BtnOkAction;
                this.mTextNameTips.SetTextByUpperChar(ExtensionMethods.GetStringById(0x3aab) + ":");
                ((Component) this.mTextPlaceHold).gameObject.SetActive2(true);
                this.mTextPlaceHold.SetText(ExtensionMethods.GetStringById(0xbbb));
                this.mTextTap.SetText(ExtensionMethods.GetStringById(0x26));
                // Clearing the field on every show keeps a code typed earlier from being submitted
                // again.
                this.mInputCode.text = string.Empty;
                this.mBtnJoin.GetChildUIScript<Text>("Text").SetTextByUpperChar(0x3aaa, false);
                this.mTextDescribe.SetText(this.param.MessageTips);
                this.mTextName.SetText(this.param.info.tournament_title);
                // showInputField controls two things: whether the code row is visible here, and
                // whether OnJoin checks for an empty code.
                if (!this.param.showInputField)
                {
                    this.mInputObject.SetActive2(false);
                }
                else
                {
                    this.mInputObject.SetActive2(true);
                }
            }
        }

        public override void Update()
        {
        }
    }
}
