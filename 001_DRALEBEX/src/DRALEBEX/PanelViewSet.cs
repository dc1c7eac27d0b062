/*
 * Shows three on/off view options and keeps them in settings 10, 11 and 14, each stored as 1 for
 * on and 0 for off. Init sets the five localized labels and turns each toggle on only when its
 * stored value is exactly 1. onShow adds the listeners through InitEvent. Each change stores the
 * new 0 or 1 and sets isChange. removeAllEvent and Dispose detach the listeners again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    public class PanelViewSet
            : BaseSystemSetSubPanel
    {
        private Toggle mSwitchRole = null;
        private Toggle mSwitchCamera = null;
        private Toggle mSwitchClear = null;

        private bool mDisposed = false;

        public PanelViewSet(GameObject o) : base(o)
        {
            mPanel = o;
        }

        public override void Init()
        {
            mPanel.FindChildObj("Text").GetComponent<Text>().SetTextById(2025);
            mPanel.FindChildObj("Text 1").GetComponent<Text>().SetTextById(2026);
            mPanel.FindChildObj("Text 2").GetComponent<Text>().SetTextById(2027);
            mPanel.FindChildObj("Text 3").GetComponent<Text>().SetTextById(2028);
            mPanel.FindChildObj("Text 4").GetComponent<Text>().SetTextById(2029);

            mSwitchRole = mPanel.FindChildObj("SwitchRole").GetComponent<Toggle>();
            mSwitchCamera = mPanel.FindChildObj("SwitchCamera").GetComponent<Toggle>();
            mSwitchClear = mPanel.FindChildObj("SwitchClear").GetComponent<Toggle>();
            proto.PbSetting data = SystemSetModel.ins().getSystemSetInfoByID(10u);
            // Any stored value other than 1, 2 included, shows the toggle as off.
            mSwitchRole.isOn = data.value == 1;
            data = SystemSetModel.ins().getSystemSetInfoByID(11u);
            mSwitchCamera.isOn = data.value == 1;
            data = SystemSetModel.ins().getSystemSetInfoByID(14u);
            mSwitchClear.isOn = data.value == 1;
        }

        public override void InitEvent()
        {
            mSwitchRole.onValueChanged.AddListener(onRoleValueChange);
            mSwitchCamera.onValueChanged.AddListener(onCameraValueChange);
            mSwitchClear.onValueChanged.AddListener(onClearValueChange);
        }

        /// <summary>
        /// The role, camera and clear handlers differ only in the setting id they write: 10, 11 and
        /// 14.
        /// </summary>
        private void onRoleValueChange(bool b)
        {
            isChange = true;
            int result = b ? 1 : 0;
            SystemSetModel.ins().setInfoByID(10u, (uint)result);
        }
        private void onCameraValueChange(bool b)
        {
            isChange = true;
            int result = b ? 1 : 0;
            SystemSetModel.ins().setInfoByID(11u, (uint)result);
        }
        private void onClearValueChange(bool b)
        {
            isChange = true;
            int result = b ? 1 : 0;
            SystemSetModel.ins().setInfoByID(14u, (uint)result);
        }

        /// <summary>
        /// Listeners are added here rather than in Init, so the values set in Init fire no handler
        /// as long as no listener is attached yet.
        /// </summary>
        public override void onShow()
        {
            base.onShow();
            InitEvent();
        }

        public override void removeAllEvent()
        {
            mSwitchRole.onValueChanged.RemoveAllListeners();
            mSwitchCamera.onValueChanged.RemoveAllListeners();
            mSwitchClear.onValueChanged.RemoveAllListeners();
        }

        public void OnDestory()
        {
            removeAllEvent();

            mSwitchRole = null;
            mSwitchCamera = null;
            mSwitchClear = null;
        }

        /// <summary>
        /// The first call runs base cleanup, removes the listeners and writes each TryDispose
        /// result back into its field; later calls return at once.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            base.Dispose();
            removeAllEvent();
            mSwitchRole = mSwitchRole.TryDispose();
            mSwitchCamera = mSwitchCamera.TryDispose();
            mSwitchClear = mSwitchClear.TryDispose();
        }
    }
}
