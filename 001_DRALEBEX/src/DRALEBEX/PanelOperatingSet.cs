/*
 * Operating-settings sub-panel that loads stored settings from SystemSetModel into its widgets and
 * writes each change back through setInfoByID, marking isChange. Eight toggles form four rows,
 * List0 to List3, each with toggle0 and toggle1 tied to one setting id counted up from
 * SystemSetLogic.OperatingSet_ID_Start. Toggle0 stands for value 0 and toggle1 for value 1. Other
 * widgets are the sensitivity slider, the lock-head pair, shock and assist switches, and on Steam
 * the quick-cast switches and key input fields. Init must run before InitEvent, which onShow
 * calls. OnHide removes listeners and, in a battle scene, sends any pending lock-type change to
 * the scene's control component.
 */
using UnityEngine;
using proto;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using DRALEBEX;

namespace DRALEBEX
{
    public class PanelOperatingSet : BaseSystemSetSubPanel
    {
        /// <summary>
        /// Slots 2k and 2k+1 hold toggle0 and toggle1 of row k, which maps to setting id
        /// OperatingSet_ID_Start + k.
        /// </summary>
        Toggle[] mArrToggles = new Toggle[8];
        private Toggle mLockHeadOpen;
        private Toggle mLockHeadClose;
        private Toggle mSwitchShock;
        private Toggle mQuickCasting;
        private Toggle mSwitchAssist;
        private Toggle mSwitchAtkQuick;
        private GameObject mScrollContainer;
        private Slider mSliderSensitivity;
        private VControlComponent mSendComponent;
        /// <summary>
        /// Set when a click changes the SET_OPERATINGSET_TYPE setting, and read in OnHide to decide
        /// whether to send the new type.
        /// </summary>
        private bool mIsChangeLockType = false;
        private bool mDisposed = false;

        public PanelOperatingSet(GameObject o) : base(o)
        {
            mPanel = o;
        }

        public override void Init()
        {
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List1/Text0").GetComponent<Text>().SetTextById(2013);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List1/Text2").GetComponent<Text>().SetTextById(2017);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List1/Text1").GetComponent<Text>().SetTextById(2012);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List1/Text3").GetComponent<Text>().SetTextById(2021);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List2/Text0").GetComponent<Text>().SetTextById(2015);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List2/Text1").GetComponent<Text>().SetTextById(2012);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List2/Text2").GetComponent<Text>().SetTextById(2019);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List2/Text3").GetComponent<Text>().SetTextById(2023);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List3/Text0").GetComponent<Text>().SetTextById(2016);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List3/Text1").GetComponent<Text>().SetTextById(2012);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List3/Text2").GetComponent<Text>().SetTextById(2020);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List3/Text3").GetComponent<Text>().SetTextById(2057);

            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List5/Text0").GetComponent<Text>().SetTextById(2045);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List5/Text2").GetComponent<Text>().SetTextById(2046);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List5/Text1").GetComponent<Text>().SetTextById(2012);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List5/Text3").GetComponent<Text>().SetTextById(2047);
            mLockHeadOpen = mPanel.GetChildUIScript<Toggle>("ImageScrollRect/scrollContainer/List5/toggle1");
            mLockHeadClose = mPanel.GetChildUIScript<Toggle>("ImageScrollRect/scrollContainer/List5/toggle0");

            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List4/Text0").GetComponent<Text>().SetTextById(2024);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List4/Text").GetComponent<Text>().SetTextById(2056);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List4/Text1").GetComponent<Text>().SetTextById(2055);
            mScrollContainer = mPanel.FindChildObj("ImageScrollRect/scrollContainer");

            mSliderSensitivity = mPanel.FindChildObj("ImageScrollRect/scrollContainer/List4/SliderSensitivity").GetComponent<Slider>();

            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List6/SwitchShock/Text1").GetComponent<Text>().SetTextById(2030);
            mSwitchShock = mPanel.FindChildObj("ImageScrollRect/scrollContainer/List6/SwitchShock").GetComponent<Toggle>();
            mPanel.GetChildUIScript<Text>("ImageScrollRect/scrollContainer/List6/SwitchAssist/Text2").SetTextById(2089);
            mSwitchAssist = mPanel.GetChildUIScript<Toggle>("ImageScrollRect/scrollContainer/List6/SwitchAssist");

            proto.PbSetting setInfo = SystemSetModel.ins().getSystemSetInfoByID((uint)SYSTEM_SETTING_TYPE.SET_ZHENDONG);
            // Shock shows as on only for a stored value of 1; any other value shows it off.
            mSwitchShock.isOn = (setInfo.value == 1);


            uint index = SystemSetLogic.OperatingSet_ID_Start;
            uint systeyID;

            // With eight slots, count is 4, so rows List0 to List3 are read.
            int count = mArrToggles.Length / 2;
            int tIndex = 0;
            for (int i = 0; i < count; i++)
            {
                GameObject light = mPanel.FindChildObj(string.Format("ImageScrollRect/scrollContainer/List{0}", i));
                mArrToggles[tIndex] = light.FindChildObj("toggle0").GetComponent<Toggle>();
                mArrToggles[tIndex + 1] = light.FindChildObj("toggle1").GetComponent<Toggle>();

                tIndex = tIndex + 2;
            }

            tIndex = 0;
            for (; tIndex < mArrToggles.Length; tIndex++)
            {
                if (tIndex % 2 == 0)
                {
                    // Example: tIndex 6 maps to OperatingSet_ID_Start + 3, whose toggle0 turns on
                    // when the stored value is 0; tIndex 7 then takes the opposite state.
                    systeyID = index + (uint)tIndex / 2;

                    setInfo = SystemSetModel.ins().getSystemSetInfoByID(systeyID);
                    if (setInfo != null)
                    {
                        // If the setting is missing, the even toggle keeps its scene state and the
                        // odd one still becomes its inverse, so each pair stays opposite.
                        mArrToggles[tIndex].isOn = (setInfo.value == 0);
                    }
                }
                else
                {
                    mArrToggles[tIndex].isOn = !mArrToggles[tIndex - 1].isOn;
                }
            }

            setInfo = SystemSetModel.ins().getSystemSetInfoByID((uint)SYSTEM_SETTING_TYPE.SET_SENSITIVITY);
            if (setInfo != null)
            {
                // Sensitivity is stored as whole hundredths: a stored 75 shows as 0.75 on the
                // slider.
                mSliderSensitivity.value = (float)setInfo.value / 100;
            }

            setInfo = SystemSetModel.ins().getSystemSetInfoByID((uint)SYSTEM_SETTING_TYPE.SET_LOCKEHEFOCUS);
            if (setInfo != null)
            {
                // A stored 0 turns on the Close toggle, and any other value turns on Open.
                mLockHeadClose.isOn = setInfo.value == 0;
                mLockHeadOpen.isOn = !mLockHeadClose.isOn;
            }

            setInfo = SystemSetModel.ins().getSystemSetInfoByID((uint)SYSTEM_SETTING_TYPE.SET_OPERATINGSET_ASSIST);
            if (setInfo != null)
            {
                mSwitchAssist.isOn = setInfo.value == 1;
            }

            initForSteam();
        }

        /// <summary>
        /// Runs only on Steam; elsewhere mQuickCasting and mSwitchAtkQuick stay null, which is why
        /// InitEvent and the removal methods check them.
        /// </summary>
        private void initForSteam() {
            if(!SystemSetModel.IsSteam){
                return;
            }
            // Steam enables scrolling, hides the List4 slider row and the List6 switches, and
            // shows the List7 key fields and the List8 quick-cast switches.
            mPanel.FindChildObj("ImageScrollRect").GetComponent<ScrollRect>().enabled = true;
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List4").SetActive2(false);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List6").SetActive2(false);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List7").SetActive2(true);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List8").SetActive2(true);
            mPanel.FindChildObj("ImageScrollRect/Scrollbar Vertical").SetActive2(true);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List8/SwitchQuick/Text1").GetComponent<Text>().SetTextById(324);
            mQuickCasting = mPanel.FindChildObj("ImageScrollRect/scrollContainer/List8/SwitchQuick").GetComponent<Toggle>();

            PbSetting setInfo = SystemSetModel.ins().getSystemSetInfoByID((int)SYSTEM_SETTING_TYPE.SET_OPERATINESET_CASTING);
            mQuickCasting.isOn = (setInfo.value == 1);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List8/SwitchAtkQuick/Text1").GetComponent<Text>().SetTextById(326);
            mSwitchAtkQuick = mPanel.FindChildObj("ImageScrollRect/scrollContainer/List8/SwitchAtkQuick").GetComponent<Toggle>();

            setInfo = SystemSetModel.ins().getSystemSetInfoByID((int)SYSTEM_SETTING_TYPE.SET_OPERATINESET_CASTING_1);
            mSwitchAtkQuick.isOn = (setInfo.value == 1);

            //设置keyText的本地化内容
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List7/keyText1").GetComponent<Text>().SetTextById(316);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List7/keyText2").GetComponent<Text>().SetTextById(317);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List7/keyText3").GetComponent<Text>().SetTextById(318);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List7/keyText4").GetComponent<Text>().SetTextById(319);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List7/keyText5").GetComponent<Text>().SetTextById(320);
            mPanel.FindChildObj("ImageScrollRect/scrollContainer/List7/keyText6").GetComponent<Text>().SetTextById(321);

            // InputField1 to InputField6 each get a KeySetInputFileDesc with mIndex 1 to 6; an
            // existing one is reused, so running this again adds none.
            for (int i = 1; i < 7; i++)
            {
                GameObject keyobj = mPanel.FindChildObj(string.Format("ImageScrollRect/scrollContainer/List7/InputField{0}",i));
                KeySetInputFileDesc key =  keyobj.GetComponent<KeySetInputFileDesc>();
                if (null==key)
                {
                    key = keyobj.AddComponent<KeySetInputFileDesc>();
                }
                key.mIndex = i;
            }
        }

        public override void InitEvent()
        {
            // The row toggles write settings only from pointer clicks, so isOn assignments made in
            // Init or by the pairing code store nothing.
            for (int i = 0; i < mArrToggles.Length; i++)
            {
                UGUIClickHandler.Get(mArrToggles[i].gameObject).onPointerClick += onValueChanged;
            }

            mSliderSensitivity.onValueChanged.AddListener(onSensitivityChange);
            mLockHeadClose.onValueChanged.AddListener(onLockHeadCloseChange);
            mLockHeadOpen.onValueChanged.AddListener(onmLockHeadOpenChange);

            mSwitchShock.onValueChanged.AddListener(onShockValueChange);
            mSwitchAssist.onValueChanged.AddListener(onAssitValueChange);
            if (null != mQuickCasting)
            {
                mQuickCasting.onValueChanged.AddListener(onQuickCastingValueChange);
            }
            if (null != mSwitchAtkQuick)
            {
                mSwitchAtkQuick.onValueChanged.AddListener(onAtkQuickValueChange);
            }
        }

        private void onSensitivityChange(float n)
        {
            isChange = true;
            // The cast truncates: 0.756 is stored as 75.
            uint t = (uint)(n * 100);

            SystemSetModel.ins().setInfoByID((uint)SYSTEM_SETTING_TYPE.SET_SENSITIVITY, t);
        }

        private void onmLockHeadOpenChange(bool b)
        {
            // Assigning Close fires onLockHeadCloseChange, which assigns back values both toggles
            // already hold, so Unity raises no further event; the same value is written once there
            // and once here.
            mLockHeadOpen.isOn = b;
            mLockHeadClose.isOn = !b;
            // A stored 1 means Open and a stored 0 means Close, matching how Init reads it.
            int enable = mLockHeadOpen.isOn ? 1 : 0;

            SystemSetModel.ins().setInfoByID((int)SYSTEM_SETTING_TYPE.SET_LOCKEHEFOCUS, (uint)enable);
        }

        private void onQuickCastingValueChange(bool b)
        {
            int enable = b ? 1 : 0;
            isChange = true;
            SystemSetModel.ins().setInfoByID((int)SYSTEM_SETTING_TYPE.SET_OPERATINESET_CASTING, (uint)enable);
        }

        private void onAtkQuickValueChange(bool b)
        {
            uint enable = (uint)(b ? 1 : 0);
            isChange = true;
            SystemSetModel.ins().setInfoByID((int)SYSTEM_SETTING_TYPE.SET_OPERATINESET_CASTING_1, enable);
        }

        private void onShockValueChange(bool b)
        {
            int enable = b ? 1 : 0;
            isChange = true;
            SystemSetModel.ins().setInfoByID((int)SYSTEM_SETTING_TYPE.SET_ZHENDONG, (uint)enable);
        }

        private void onAssitValueChange(bool b)
        {
            int enable = b ? 1 : 0;
            isChange = true;
            SystemSetModel.ins().setInfoByID((int)SYSTEM_SETTING_TYPE.SET_OPERATINGSET_ASSIST, (uint)enable);
        }

        private void onLockHeadCloseChange(bool b)
        {
            mLockHeadOpen.isOn = !b;
            mLockHeadClose.isOn = b;
            int enable = mLockHeadOpen.isOn ? 1 : 0;

            SystemSetModel.ins().setInfoByID((int)SYSTEM_SETTING_TYPE.SET_LOCKEHEFOCUS, (uint)enable);
        }

        /// <summary>
        /// Finds the clicked toggle's slot; index advances with i, so it equals the slot of the
        /// match.
        /// </summary>
        private bool onValueChanged(GameObject obj, PointerEventData data)
        {
            int index = 0;
            uint index1 = SystemSetLogic.OperatingSet_ID_Start;
            uint systeyID = index1;
            int enable = 0;
            Toggle t = obj.GetComponent<Toggle>();
            for (int i = 0, count = mArrToggles.Length; i < count; i++)
            {
                Toggle m = mArrToggles[i];
                if (m.Equals(t))
                {
                    if (index % 2 == 0)
                    {
                        // Clicking toggle0 forces toggle1 to the opposite state and stores 0 while
                        // toggle0 is on, or 1 while it is off.
                        mArrToggles[index + 1].isOn = !mArrToggles[index].isOn;
                        enable = t.isOn ? 0 : 1;
                    }
                    else
                    {
                        // Clicking toggle1 mirrors onto toggle0 and stores 1 while toggle1 is on.
                        mArrToggles[index - 1].isOn = !mArrToggles[index].isOn;
                        enable = t.isOn ? 1 : 0;
                    }
                    // Example: a click on slot 5 gives row 2, so OperatingSet_ID_Start + 2 is
                    // written, with 1 if that toggle is on.
                    systeyID = index1 + (uint)index / 2;
                    SystemSetModel.ins().setInfoByID(systeyID, (uint)enable);
                    if (systeyID == (int)SYSTEM_SETTING_TYPE.SET_OPERATINGSET_TYPE)
                    {
                        mIsChangeLockType = true;
                    }
                    break;
                }
                index++;
            }

            // isChange is set even when the clicked object matches none of the eight toggles.
            isChange = true;
            return true;
        }

        /// <summary>
        /// Only shows or hides the assist switch; its stored setting is left unchanged.
        /// </summary>
        public void ActiveInBattle(bool isActive)
        {
            mSwitchAssist.gameObject.SetActive2(isActive);
        }

        public override void OnHide()
        {
            base.OnHide();
            // The pending lock-type change is sent only when the panel hides inside a battle
            // scene; otherwise the flag stays set and the change goes out on a later hide in
            // battle.
            removeAllEvent();
            //通知操作类型的改变
            if (SimpleSingleton<GlobalFunction>.Instance.IsInBattleScene() && mIsChangeLockType)
            {
                mIsChangeLockType = false;
                SendCmdChangeLockType();
            }
          
        }

        private void SendCmdChangeLockType()
        {
            PbSetting setInfo = SystemSetModel.ins().getSystemSetInfoByID((int)SYSTEM_SETTING_TYPE.SET_OPERATINGSET_TYPE);
            if (setInfo != null)
            {
                // The control component is looked up from the current scene on first use and then
                // reused.
                if (mSendComponent == null)
                {
                    mSendComponent = SimpleSingleton<VMCache>.Instance.CurScene.Get<VControlComponent>(E_VGameSceneComponent.VControlComponent);
                }
                mSendComponent.SendChangeLockType((int)setInfo.value);
            }
        }

        public override void onShow()
        {
            base.onShow();
            InitEvent();
            if (mScrollContainer != null)
            {
                // Each show scrolls the list back to the top.
                mScrollContainer.transform.SetLocalPositionY(0);
            }
        }


        /// <summary>
        /// Removes the row-toggle clicks and the shock, assist and quick-cast listeners; the slider
        /// and lock-head listeners are not removed here.
        /// </summary>
        public override void removeAllEvent()
        {
            for (int i = 0; i < mArrToggles.Length; i++)
            {
                UGUIClickHandler.Get(mArrToggles[i].gameObject).onPointerClick -= onValueChanged;
            }

            mSwitchShock.onValueChanged.RemoveAllListeners();
            mSwitchAssist.onValueChanged.RemoveAllListeners();
            if (null != mQuickCasting)
            {
                mQuickCasting.onValueChanged.RemoveAllListeners();
            }
            if (null != mSwitchAtkQuick)
            {
                mSwitchAtkQuick.onValueChanged.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Removes listeners and drops references only; Dispose is a separate path.
        /// </summary>
        public void OnDestory()
        {
            removeAllEvent();

            mSliderSensitivity.onValueChanged.RemoveAllListeners();
            mLockHeadClose.onValueChanged.RemoveAllListeners();
            mLockHeadOpen.onValueChanged.RemoveAllListeners();
            mArrToggles = null;
            mSwitchShock = null;
            mSwitchAssist = null;
            mQuickCasting = null;
            mLockHeadOpen = null;
            mLockHeadClose = null;
            mScrollContainer = null;
            mSliderSensitivity = null;
        }

        /// <summary>
        /// Unlike removeAllEvent, this also clears the slider and lock-head listeners; Dispose uses
        /// it.
        /// </summary>
        private void RemoveEvents()
        {
            for (int i = 0; i < mArrToggles.Length; i++)
            {
                UGUIClickHandler.Get(mArrToggles[i].gameObject).onPointerClick -= onValueChanged;
            }

            mSliderSensitivity.onValueChanged.RemoveAllListeners();
            mLockHeadClose.onValueChanged.RemoveAllListeners();
            mLockHeadOpen.onValueChanged.RemoveAllListeners();

            mSwitchShock.onValueChanged.RemoveAllListeners();
            mSwitchAssist.onValueChanged.RemoveAllListeners();
            if (null != mQuickCasting)
            {
                mQuickCasting.onValueChanged.RemoveAllListeners();
            }
            if (null != mSwitchAtkQuick)
            {
                mSwitchAtkQuick.onValueChanged.RemoveAllListeners();
            }
        }

        public override void Dispose()
        {
            // The flag turns every later call into a no-op; the base Dispose runs before the
            // listeners are removed.
            if (mDisposed) {
                return;
            }
            mDisposed = true;

            base.Dispose ();

            RemoveEvents ();

            mArrToggles = mArrToggles.TryDispose ();
            mLockHeadOpen = mLockHeadOpen.TryDispose ();
            mLockHeadClose = mLockHeadClose.TryDispose ();
            mSwitchShock = mSwitchShock.TryDispose ();
            mSwitchAssist = mSwitchAssist.TryDispose ();
            mQuickCasting = mQuickCasting.TryDispose ();
            mScrollContainer = mScrollContainer.TryDispose ();
            mSwitchAtkQuick = mSwitchAtkQuick.TryDispose ();
            mSliderSensitivity = mSliderSensitivity.TryDispose ();

        }
    }
}
