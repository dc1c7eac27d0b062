/*
 * A key-binding box that captures the next keyboard press as the binding for one of six slots
 * chosen by mIndex. It becomes active when it is clicked while the pointer is over it. Pointer
 * enter and exit events set a hover flag, and Update reads that flag on each left click to select
 * or deselect the box. While the box is selected, its cursor blinks and each frame scans every
 * KeyCode value for a fresh press. An accepted key is written to the global data slot and to the
 * settings model. The label is then redrawn from the slot's current key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EIUI = UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class KeySetInputFileDesc : MonoBehaviour
    {
        /// <summary>
        /// Hover flag read only at mouse-down, so a click anywhere outside the box deselects it.
        /// </summary>
        private bool mEnter = false;
        /// <summary>
        /// Slot number 1–6; the label is loaded only when it is above 0, and any value other than
        /// 1–5 falls through to the Talent2 slot in both the getter and the setter.
        /// </summary>
        public int mIndex = -1;

        //选中当前键位按键框
        private bool mSelect = false;
        private bool Select
        {
            set
            {
                // The early return stops a second click on an already-selected box from starting
                // another blink coroutine.
                if (value == mSelect) return;
                mSelect = value;
                if (mSelect) OnSlect();
                else OnDeSlect();
            }
            get
            {
                return mSelect;
            }
        }

        private Text mText;
        private Image mCursor;//输入光标
        /// <summary>
        /// Seconds since the last handled press; it starts at 1 so that the first press passes the
        /// 0.03 s gate.
        /// </summary>
        private float time = 1f;
        private Color mColor;
        /// <summary>
        /// One instance is reused for both halves of the blink, giving 0.4 s shown and 0.4 s
        /// hidden.
        /// </summary>
        private WaitForSeconds mW = new WaitForSeconds(0.4f);
        private Array keyArry = Enum.GetValues(typeof(KeyCode));

        /// <summary>
        /// W, A, S and D are refused even though they lie inside the accepted letter range.
        /// </summary>
        private List<KeyCode> mInvalidKey = new List<KeyCode>() { KeyCode.A, KeyCode.S, KeyCode.D, KeyCode.W };
        void Start()
        {
            mText = this.transform.Find("Text").GetComponent<Text>();
            mCursor = mText.transform.Find("cursor").GetComponent<Image>();
            // The original cursor colour is saved for the blink to restore, and the cursor stays
            // hidden until the box is selected.
            mColor = mCursor.color;
            mCursor.color = Color.clear;
            if (mIndex > 0)
            {
                KeyCode code = GetSkillKeyCode(mIndex);
                mText.text = GetKeycodeToString(code);
            }
            TriggerListerEx.RemoveTriggerListener(this.gameObject);
            TriggerListerEx.AddTriggerListenerPoint(this.gameObject, EIUI.EventTriggerType.PointerEnter, this.OnPointEnter);
            TriggerListerEx.AddTriggerListenerPoint(this.gameObject, EIUI.EventTriggerType.PointerExit, this.OnPointExit);
        }

        private void OnPointEnter(EIUI.PointerEventData data)
        {
            mEnter = true;
        }
        private void OnPointExit(EIUI.PointerEventData data)
        {
            mEnter = false;
        }

        /// <summary>
        /// 选中
        /// </summary>
        public void OnSlect()
        {
            StartCoroutine(Currsorblinks());
        }

        /// <summary>
        /// 非选中
        /// </summary>
        public void OnDeSlect()
        {
            // The blink may stop on its visible half, so the cursor is cleared explicitly.
            StopAllCoroutines();
            mCursor.color = Color.clear;
        }

        void Update()
        {
            time += Time.deltaTime;
            if (Input.GetMouseButtonDown(0))
            {
                Select = mEnter;
            }

            if (!Select) return;
            getKeyDownCode();
        }
        //光标
        private IEnumerator Currsorblinks()
        {
            while (true)
            {
                mCursor.color = mColor;
                yield return mW;
                mCursor.color = Color.clear;
                yield return mW;
            }
        }
        /// <summary> 获取按键输入数据 </summary>
        private void getKeyDownCode()
        {
            if (Input.anyKeyDown)
            {
                foreach (var keyCode in keyArry)
                {
                    if (Input.GetKeyDown((KeyCode)keyCode))
                    {
                        int keyValue = (int)keyCode;
                        // Mouse buttons end the scan without any change.
                        if (keyValue >= (int)KeyCode.Mouse0 && keyValue <= (int)KeyCode.Mouse6) return;
                        SetInputFileValeuChange((KeyCode)keyCode);
                        break;
                    }
                }
            }
            else if (string.Empty != Input.inputString)
            {
                // Text arrived without a KeyCode press; None fails IsInvalidKey, so tip 322 is
                // shown.
                SetInputFileValeuChange(KeyCode.None);
            }
        }

        /// <summary> 是否是无效键位 </summary>
        private bool IsInvalidKey(KeyCode key)
        {
            if (mInvalidKey.Contains(key)) return true;
            // Only A–Z and Alpha0–Alpha9 pass; for example, Space or F1 falls outside both ranges
            // and is invalid.
            if ((int)key >= (int)KeyCode.A && (int)key <= (int)KeyCode.Z || (int)key >= (int)KeyCode.Alpha0 && (int)key <= (int)KeyCode.Alpha9) return false;
            return true;
        }

        /// <summary> 改变数值框的值 </summary>
        private void SetInputFileValeuChange(KeyCode kcode)
        {
            // 改变界面数值
            bool isSet = false;
            KeyCode skillKeyCode = GetSkillKeyCode(mIndex);
            // Presses within 0.03 s of the last handled one are dropped without a label update;
            // the timer resets on every handled press, valid or not.
            if (time > 0.03f)
            {
                time = 0;
                if (IsInvalidKey(kcode))
                {
                    UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(322));
                }
                else if (IsContainsKey(kcode))
                {
                    UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(323));
                }
                else
                {
                    skillKeyCode = kcode;
                    isSet = true;
                }
            }
            else
            {
                return;
            }

            if (isSet)
            {
                SetSkillKeyCode(mIndex, skillKeyCode);
                // The settings id is 20 plus the slot, so slot 3 is stored under 23 with the key's
                // integer value.
                SystemSetModel.ins().setInfoByID((uint)(20 + mIndex), (uint)((int)skillKeyCode));
            }
            
            mText.text = GetKeycodeToString(skillKeyCode);
        }

        private bool IsContainsKey(KeyCode key)
        {
            // All six slots are checked, this one included, so pressing the key already bound here
            // also shows tip 323.
            for (var i = 1; i < 7; i++)
            {
                if (key == GetSkillKeyCode(i))
                {
                    return true;
                }
            }
            return false;
        }

        private void SetSkillKeyCode(int n, KeyCode key)
        {
            DataGlobal dataG = SimpleSingleton<DataManager>.Instance.GlobalData;
            if (n == 1) dataG.Skill1KeyCode = key;
            else if (n == 2) dataG.Skill2KeyCode = key;
            else if (n == 3) dataG.Skill3KeyCode = key;
            else if (n == 4) dataG.BulletKeyCode = key;
            else if (n == 5) dataG.Talent1KeyCode = key;
            else dataG.Talent2KeyCode = key;
        }

        /// <summary> 获取按键字符 </summary>
        private string GetKeycodeToString(KeyCode key)
        {
            string temstr = null;
            int keyValue = (int)key;
            // 将数字键码换成数字
            if (keyValue >= (int)KeyCode.Alpha0 && keyValue <= (int)KeyCode.Alpha9)
            {
                // For example, Alpha5 minus Alpha0 gives 5, so the label reads "5" rather than
                // "Alpha5".
                temstr = ((int)key - (int)KeyCode.Alpha0).ToString();
            }
            else
            {
                temstr = key.ToString();
            }

            return temstr;
        }

        /// <summary>
        /// Uses the same 1–6 slot mapping as SetSkillKeyCode.
        /// </summary>
        private KeyCode GetSkillKeyCode(int n)
        {
            DataGlobal dataG = SimpleSingleton<DataManager>.Instance.GlobalData;
            if (n == 1) return dataG.Skill1KeyCode;
            if (n == 2) return dataG.Skill2KeyCode;
            if (n == 3) return dataG.Skill3KeyCode;
            if (n == 4) return dataG.BulletKeyCode;
            if (n == 5) return dataG.Talent1KeyCode;
            return dataG.Talent2KeyCode;
        }
    }
}
