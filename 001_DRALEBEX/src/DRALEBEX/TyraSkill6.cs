/*
 * Sets up a hold-to-fire skill. One KCommonShoot_MultiEntry object is used as the press handler,
 * the press update handler and the continue handler, so a single instance runs across the whole
 * hold. The press also gets a second handler, KImmediateShootNew. Release after drag, wheel cancel
 * and running out of power all end the skill through funcNoPower, which clears the firing flags
 * and calls ForceStopSkill(true).
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 布蕾泰尔 过热 Overheat
    /// </summary>
    public class TyraSkill6
    {
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_COMMON);

            SkillTriggerList trigger = null;


            KSkPointDownShoot downShoot = new KSkPointDownShoot();
            status.AddAction(skillID, idx, downShoot);

            trigger = downShoot.mTriggerList;
            // The press is enabled in ALL and additionally in JOYSTICK_MOVE and JOYSTICK_SKILL.
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.ALL);
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.JOYSTICK_MOVE);
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.JOYSTICK_SKILL);

            KCommonShoot commonShoot = KCommonShoot_MultiEntry.Make(1, 2);

            downShoot.mComHandler = commonShoot;
            // The same object serves as both the press and update handler, so state it keeps
            // carries over between those calls.
            downShoot.mUpdateHandler = commonShoot;
            // mComHandler2 gets KImmediateShootNew.Make(20); TyranSubmachine2 sets no second
            // handler.
            downShoot.mComHandler2 = KImmediateShootNew.Make(20);

            Action<KBaseSkillAction, CmdSkillCtrl> funcPointDown = (act, cmd) =>
            {
                act.mSkillInfo.mFireStateUI = true;
                act.mSkillInfo.mFiring = true;
            };
            commonShoot.mHandler = funcPointDown;
            // This single lambda is shared by the lack-of-power path, the release stop and the
            // cancel.
            Action<KBaseSkillAction, CmdSkillCtrl> funcNoPower = (act, cmd) =>
            {
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mSettingDir = false;
                act.mSkillInfo.ForceStopSkill(true);
            };
            commonShoot.mLackofPower = funcNoPower;


            downShoot.Active = true;


            KSkContinueShoot continueShoot = new KSkContinueShoot();
            status.AddAction(skillID, idx, continueShoot);
            trigger = continueShoot.mTriggerList;
            trigger.Active(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.ALL);
            trigger.Active(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.JOYSTICK_MOVE);
            trigger.Deactive(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.JOYSTICK_DRAG);

            // The continue action reuses commonShoot and so shares its handlers and lack-of-power
            // callback.
            continueShoot.mComHandler = commonShoot;
            continueShoot.Active = false;

            KSkPointUpStopShoot pointUpStopShoot = new KSkPointUpStopShoot();
            status.AddAction(skillID, idx, pointUpStopShoot);
            trigger = pointUpStopShoot.mTriggerList;
            // The release stop is disabled in ALL and enabled in JOYSTICK_DRAG, and disabled in
            // JOYSTICK_SKILL.
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.ALL);
            trigger.Active(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.JOYSTICK_DRAG);
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.JOYSTICK_SKILL);
            pointUpStopShoot.mHandler = funcNoPower;
            pointUpStopShoot.Active = false;


            // This passes false to KSkCancel, where the four-action drag chains pass true.
            KSkCancel cancel = new KSkCancel(false);
            status.AddAction(skillID, idx, cancel);
            trigger = cancel.mTriggerList;
            trigger.Active(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_DRAG);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_SKILL);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.ALLOW_CHARGE);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_MOVE);

            cancel.mHandler = funcNoPower;
            // All actions except the press start inactive.
            cancel.Active = false;
        }
    }
}
