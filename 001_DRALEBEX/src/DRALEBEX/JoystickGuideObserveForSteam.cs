/*
 * Direction-key version of the joystick guide. It shows a head tip, waits for the first
 * MOVE_DIRECTION_KEY event, hides the tip, and after waitTime stops movement and ends. EndGuide
 * removes the registration and cancels a pending timeout. No effect object is created here.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace DRALEBEX
{
	/// <summary> 引导-启用方向键 </summary>
	public class JoystickGuideObserveForSteam : InstantGuideObserve
	{
        /// <summary>
        /// Delay after the first key press, read from the same constant as the touch joystick
        /// guide.
        /// </summary>
        private LFixed waitTime;
        private TimeoutInfo mDelayEndTimeout = null;

        public JoystickGuideObserveForSteam()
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

            PanelEvents.notifier.Remove("MOVE_DIRECTION_KEY", OnDirectionKey);
            if (mDelayEndTimeout != null)
            {
                mDelayEndTimeout.Cancel();
                mDelayEndTimeout = null;
            }
        }

        protected override void DoGuide()
        {
            NewGuideHeadTips.ShowTips(20105);
            // 方向键按下后关闭当前教程
            PanelEvents.notifier.Regist("MOVE_DIRECTION_KEY", OnDirectionKey);
        }

        #region 本地推送部分

        private void OnDirectionKey(ref EventArguments e)
        {
            // Only the first press counts; removing the handler keeps later presses from stacking
            // timeouts.
            PanelEvents.notifier.Remove("MOVE_DIRECTION_KEY", OnDirectionKey);
            NewGuideHeadTips.Hide();
            // 等待一段时间后自动结束（为了有新手指引后知道具体要干什么）
            mDelayEndTimeout = SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(OnDelayEnd, (float)waitTime);
        }
        
        private void OnDelayEnd(TimeoutInfo t)
        {
            VExtUtils.StopMove();
            EndGuide();
        }

        #endregion
	}
}
