/*
 * Shows a confirm prompt for buying a battle card. Init finds the title, tip, button label and
 * button and sets their localized texts, and InitEvent wires the button. A click hides the panel
 * and then runs the ConfirmEvent callback that the caller assigned. Dispose runs once; it detaches
 * the button handlers and releases the text references before the base cleanup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelBuyABattleCardTip : BasePanel
    {
        private Text mTitle = null;
        private Text mTip = null;
        private Text mConfirm = null;
        private GameObject mBtnConfirm = null;

        /// <summary>
        /// Set by the caller before the button is clicked. If it is left null, the button only
        /// closes the panel.
        /// </summary>
        public System.Action ConfirmEvent = null;

        /// <summary>
        /// Set by the first Dispose call so that handlers and texts are released only once.
        /// </summary>
        private bool mDisposed = false;

        public PanelBuyABattleCardTip()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BUYABATTLECARD_TIP_PATH);
        }

        public override void Init()
        {
            mTitle = GetChildUIScript<Text>("Image/mTitle");
            mTip = GetChildUIScript<Text>("Image/Text");
            mBtnConfirm = FindChildObj("Image/Button");
            mConfirm = GetChildUIScript<Text>("Image/Button/Text");

            InitComponentText();
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnConfirm).onPointerClick += OnBtnConfirm;
        }

        public override void OnShow()
        {
        }

        public override void OnHide()
        {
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

        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            UGUIClickHandler.Get(mBtnConfirm).RemoveAllHandler(true);
            // TryDispose's return value is written back into each field; the lines after it then
            // null all three fields no matter what that value was.
            mTitle = mTitle.TryDispose();
            mTip = mTip.TryDispose();
            mConfirm = mConfirm.TryDispose();
            mTitle = null;
            mTip = null;
            mConfirm = null;
            base.Dispose();
        }

        private void InitComponentText()
        {
            mTitle.SetTextByUpperChar(375, false);
            mTip.SetTextById(250118);
            mConfirm.SetTextByUpperChar(43, false);
        }

        private bool OnBtnConfirm(GameObject obj, PointerEventData data)
        {
            // The panel is hidden before the callback runs, so a callback that opens another panel
            // does so after this one has left the stack.
            UIPanelManager.HidePanelByTypeFromStack(this, true);

            if (null != ConfirmEvent)
            {
                ConfirmEvent();
            }

            return true;
        }
    }
}
