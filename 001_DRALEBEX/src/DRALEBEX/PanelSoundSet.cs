/*
 * Lets the player set music and sound effect volume, kept as settings 16 and 17 with values from 0
 * to 100. Init reads both settings into a toggle (on when the value is non-zero), a slider (value
 * / 100) and a number label. Listeners are added in InitEvent, which onShow calls, and every
 * change writes the new value back into the settings model and sets isChange. The toggle and
 * slider of each channel drive each other, so either one keeps both in step with the stored value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using proto;

namespace DRALEBEX
{
    public class PanelSoundSet : BaseSystemSetSubPanel
    {
        private Toggle mSwitchMusic = null;
        private Toggle mSwitchSoundEffect = null;
        private Slider mSliderMusic = null;
        private Slider mSliderSoundEffect = null;

        private Text mMusicText = null;
        private Text mAudioText = null;
        private bool mDisposed = false;
        public PanelSoundSet(GameObject o) : base(o)
        {
            mPanel = o;
        }

        public override void Init()
        {
            mPanel.FindChildObj("Text 1").GetComponent<Text>().SetTextById(2031);
            mPanel.FindChildObj("Text 2").GetComponent<Text>().SetTextById(2032);
            mPanel.FindChildObj("Text 3").GetComponent<Text>().SetTextById(2033);
            mPanel.FindChildObj("Text 4").GetComponent<Text>().SetTextById(2033);
            mPanel.FindChildObj("Text 5").GetComponent<Text>().SetTextById(2034);
            mPanel.FindChildObj("Text 6").GetComponent<Text>().SetTextById(2034);
            mPanel.FindChildObj("Text 7").GetComponent<Text>().SetTextById(2035);
            mPanel.FindChildObj("Text 8").GetComponent<Text>().SetTextById(2035);
            mSwitchMusic = mPanel.FindChildObj("SwitchMusic").GetComponent<Toggle>();
            mSwitchSoundEffect = mPanel.FindChildObj("SwitchSoundEffect").GetComponent<Toggle>();
            mSliderMusic = mPanel.FindChildObj("SliderMusic").GetComponent<Slider>();
            mSliderSoundEffect = mPanel.FindChildObj("SliderSoundEffect").GetComponent<Slider>();

            mMusicText = mPanel.GetChildUIScript<Text>("Text 5");
            mAudioText = mPanel.GetChildUIScript<Text>("Text 6");

            // A stored 75 sets the slider to 0.75, turns the toggle on and shows "75".
            PbSetting data = SystemSetModel.ins().getSystemSetInfoByID(16u);
            mSwitchMusic.isOn = data.value != 0u;
            mSliderMusic.value = data.value / 100.0f;
            mMusicText.SetText(data.value.ToString());

            data = SystemSetModel.ins().getSystemSetInfoByID(17u);
            mSwitchSoundEffect.isOn = data.value != 0u;
            mSliderSoundEffect.value = data.value / 100.0f;
            mAudioText.SetText(data.value.ToString());
        }

        public override void InitEvent()
        {
            mSwitchMusic.onValueChanged.AddListener(onMusicValueChange);
            mSwitchSoundEffect.onValueChanged.AddListener(onSoundEffectValueChange);
            mSliderMusic.onValueChanged.AddListener(onMusicNumberValueChange);
            mSliderSoundEffect.onValueChanged.AddListener(onSoundEffectNumberValueChange);
        }

        private void onShockValueChange(bool b)
        {
            int result = b ? 1 : 0;
            isChange = true;
            SystemSetModel.ins().setInfoByID(15u, (uint)result);

        }

        /// <summary>
        /// Turning the toggle on stores 50 and moves the slider to 0.5. The slider's own handler
        /// then stores 50 and shows "50", and its isOn = true matches the toggle, so the two do not
        /// call each other again. Turning it off stores 0 and moves the slider to 0.
        /// </summary>
        private void onMusicValueChange(bool b)
        {
            isChange = true;
            // Only the music toggle changes the audio manager's BGM switch; the sound effect path
            // only stores its value.
            SimpleSingleton<MAudioManager>.Instance.BGMEnabled = b;
            int result = b ? 50 : 0;
            SystemSetModel.ins().setInfoByID(16u, (uint)result);
            mSliderMusic.value = b ? 0.5f : 0f;
        }

        private void onMusicNumberValueChange(float n)
        {
            isChange = true;
            // Truncates toward zero, so 0.337 is stored as 33. Dragging to 0 sets the toggle off,
            // and the toggle handler then stores 0 and leaves the slider where it is.
            int result = n > 0 ? (int)(n * 100) : 0;
            mSwitchMusic.isOn = n > 0;
            mSliderMusic.value = n;
            mMusicText.SetText(result.ToString());
            SystemSetModel.ins().setInfoByID(16u, (uint)result);
        }

        private void onSoundEffectValueChange(bool b)
        {
            isChange = true;
            int result = b ? 50 : 0;
            SystemSetModel.ins().setInfoByID(17u, (uint)result);
            mSliderSoundEffect.value = b ? 0.5f : 0f;
        }

        private void onSoundEffectNumberValueChange(float n)
        {
            isChange = true;
            int result = n > 0 ? (int)(n * 100) : 0;
            mSwitchSoundEffect.isOn = n > 0;
            mSliderSoundEffect.value = n;
            mAudioText.SetText(result.ToString());
            SystemSetModel.ins().setInfoByID(17u, (uint)result);
        }

        public override void onShow()
        {
            base.onShow();
            InitEvent();
        }

        /// <summary>
        /// Removes only listeners added at run time; those include the ones InitEvent adds on each
        /// show.
        /// </summary>
        public override void removeAllEvent()
        {
            mSwitchMusic.onValueChanged.RemoveAllListeners();
            mSwitchSoundEffect.onValueChanged.RemoveAllListeners();
            mSliderMusic.onValueChanged.RemoveAllListeners();
            mSliderSoundEffect.onValueChanged.RemoveAllListeners();
        }
        public void OnDestory()
        {
            removeAllEvent();

            mSwitchMusic = null;
            mSwitchSoundEffect = null;
            mSliderMusic = null;
            mSliderSoundEffect = null;
            mMusicText = null;
            mAudioText = null;
        }

        /// <summary>
        /// The first call runs base cleanup, detaches listeners and writes each TryDispose result
        /// back; later calls return at once.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            base.Dispose();
            removeAllEvent();
            mSwitchMusic = mSwitchMusic.TryDispose();
            mSwitchSoundEffect = mSwitchSoundEffect.TryDispose();
            mSliderMusic = mSliderMusic.TryDispose();
            mSliderSoundEffect = mSliderSoundEffect.TryDispose();
            mMusicText = mMusicText.TryDispose();
            mAudioText = mAudioText.TryDispose();
        }
    }
}
