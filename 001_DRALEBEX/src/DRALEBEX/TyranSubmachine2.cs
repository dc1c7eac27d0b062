/*
 * Sets up a hold-to-fire skill, wired the same way as TyraSkill6 but with no second press handler.
 * The press action, the continue action and the update callback all share one
 * KCommonShoot_MultiEntry instance. Running out of power, release after a drag and wheel cancel
 * all route to funcNoPower. That function clears the fire-UI, firing and direction flags and calls
 * ForceStopSkill(true). Only the press action starts active.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 泰亚文微冲锋枪
    /// </summary>
    public class TyranSubmachine2
    {
        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_COMMON);
            SkillTriggerList trigger = null;


            KSkPointDownShoot downShoot = new KSkPointDownShoot();
            status.AddAction(skillID, idx, downShoot);

            trigger = downShoot.mTriggerList;
            // The press is enabled in ALL, plus JOYSTICK_MOVE and JOYSTICK_SKILL.
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.ALL);
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.JOYSTICK_MOVE);
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.JOYSTICK_SKILL);

            KCommonShoot commonShoot = KCommonShoot_MultiEntry.Make(1, 2);

            downShoot.mComHandler = commonShoot;
            // The same instance handles the press and its updates, so any state it holds persists
            // through the hold.
            downShoot.mUpdateHandler = commonShoot;

            Action<KBaseSkillAction, CmdSkillCtrl> funcPointDown = (act, cmd) =>
            {
                act.mSkillInfo.mFireStateUI = true;
                act.mSkillInfo.mFiring = true;
            };
            // Starting to fire sets both the fire-UI and firing flags, which funcNoPower later
            // clears.
            commonShoot.mHandler = funcPointDown;
            Action<KBaseSkillAction, CmdSkillCtrl> funcNoPower = (act, cmd) =>
            {
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mSettingDir = false;
                act.mSkillInfo.ForceStopSkill(true);
            };
            // When power runs out, the same handler that release and cancel use stops the skill.
            commonShoot.mLackofPower = funcNoPower;


            downShoot.Active = true;


            KSkContinueShoot continueShoot = new KSkContinueShoot();
            status.AddAction(skillID, idx, continueShoot);
            trigger = continueShoot.mTriggerList;
            trigger.Active(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.ALL);
            trigger.Active(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.JOYSTICK_MOVE);
            trigger.Deactive(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.JOYSTICK_DRAG);

            // The continue action reuses commonShoot, so a continued shot follows the same
            // handlers and power check as the press.
            continueShoot.mComHandler = commonShoot;
            continueShoot.Active = false;

            KSkPointUpStopShoot pointUpStopShoot = new KSkPointUpStopShoot();
            status.AddAction(skillID, idx, pointUpStopShoot);
            trigger = pointUpStopShoot.mTriggerList;
            // The release stop is enabled only in JOYSTICK_DRAG among the states listed.
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.ALL);
            trigger.Active(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.JOYSTICK_DRAG);
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.JOYSTICK_SKILL);
            pointUpStopShoot.mHandler = funcNoPower;
            pointUpStopShoot.Active = false;


            // Passes false to KSkCancel, matching TyraSkill6.
            KSkCancel cancel = new KSkCancel(false);
            status.AddAction(skillID, idx, cancel);
            trigger = cancel.mTriggerList;
            trigger.Active(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_DRAG);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_SKILL);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.ALLOW_CHARGE);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_MOVE);

            // Cancel ends the skill through funcNoPower, like release and lack of power.
            cancel.mHandler = funcNoPower;
            cancel.Active = false;
        }
    }
}
