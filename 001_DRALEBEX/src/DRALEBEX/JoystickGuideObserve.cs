/*
 * Highlights the joystick UI and ends the step a set time after the player first moves it. When
 * the target is found, the top view shows the guide and a loaded effect is parented onto the
 * target; otherwise the step ends at once. The first joystick event unregisters itself and starts
 * a late-timer timeout of waitTime, whose callback stops movement and ends the step. EndGuide
 * removes the registration, cancels a pending timeout and destroys the effect, so it can run from
 * any stage.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary> 引导-启用移动摇杆 </summary>
    public class JoystickGuideObserve : BaseViewGuideObserve
    {
        private const string EFFECT_PATH = "UI/Guide/GuideAnalogControl";

        private GameObject mEffectObj = null;
        /// <summary>
        /// Delay after the first joystick move, read in Setup and cast to float seconds for the
        /// timer.
        /// </summary>
        private LFixed waitTime;
        /// <summary>
        /// Set by OnJoyStickCtrl and cleared in EndGuide, which cancels it if it is still pending.
        /// </summary>
        private TimeoutInfo mDelayEndTimeout = null;

        public JoystickGuideObserve()
            : base()
        { 
        }

        public override void Setup(TBL.X_NewGuide.Data.Values data)
        {
            base.Setup(data);
            waitTime = E_ConstantValue.GetFloatLFixedValue(21);
        }

        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);

            PanelEvents.notifier.Remove("MOVE_JOYSTICK_CTRL", OnJoyStickCtrl);
            if (mDelayEndTimeout != null)
            {
                mDelayEndTimeout.Cancel();
                mDelayEndTimeout = null;
            }

            if (mEffectObj != null)
            {
                UnityEngine.Object.Destroy(mEffectObj);
                mEffectObj = null;
            }
        }

        /// <summary>
        /// Registers before finding the target, so that if it is missing, the EndGuide that runs
        /// then removes the registration again.
        /// </summary>
        protected override void DoGuide()
        {
            // 移动摇杆拨动后关闭当前教程
            PanelEvents.notifier.Regist("MOVE_JOYSTICK_CTRL", OnJoyStickCtrl);
            FindGuideTarget();
        }

        protected override void FindGuideTarget()
        {
            GameObject joyGo = this.GetGuideItem();
            if (joyGo != null)
            {
                // 提示
                NewGuideTopView.Instance.ShowGuide(mConfig, joyGo);
                // 特效
                CreateEffect(joyGo);
            }
            else
            {
                // 没有找到区域直接结束
                EndGuide();
            }
        }

        private void OnJoyStickCtrl(ref EventArguments e)
        {
            // Only the first move counts; removing the handler keeps later moves from starting
            // more timeouts.
            PanelEvents.notifier.Remove("MOVE_JOYSTICK_CTRL", OnJoyStickCtrl);
            // 等待一段时间后自动结束（为了有新手指引后知道具体要干什么）
            mDelayEndTimeout = SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(OnDelayEnd, (float)waitTime);
        }

        private void OnDelayEnd(TimeoutInfo t)
        {
            // Stops the movement the player started before the step ends.
            VExtUtils.StopMove();
            EndGuide();
        }

        // ----------------------------------------
        // -----------创建按键高亮特效------------

        private void CreateEffect(GameObject targetItem)
        {
            // The top view's generic item effect is turned off, so only this joystick effect
            // shows.
            NewGuideTopView.Instance.mItemEffect.SetActive(false);

            ResLoader rl = SimpleSingleton<ResManager>.Instance.Load(EFFECT_PATH);
            mEffectObj = UnityEngine.Object.Instantiate(rl.mMainAsset) as GameObject;
            // Parented to the target at unit scale and zero local position, so it sits on the
            // target and moves with it until EndGuide destroys it.
            mEffectObj.transform.SetParent(targetItem.transform);
            mEffectObj.transform.localScale = UnityEngine.Vector3.one;
            mEffectObj.transform.localPosition = UnityEngine.Vector3.zero;
        }
    }
}
