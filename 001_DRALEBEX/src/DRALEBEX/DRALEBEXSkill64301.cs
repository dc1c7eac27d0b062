/*
 * Two InitSkillLogic setups. HuanYingZhiJing is a single active point-up action whose directional
 * shoot handler calls ResetState. YingFenShen uses the four-action chain of press, continue, wheel
 * cancel and release, with only the press action starting active. On release it uses a KDirShoot,
 * not a no-target shoot, and its two handlers clear different subsets of the skill-info flags.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 幻影 之境
    /// </summary>
    public class HuanYingZhiJing
    {
        /// <summary>
        /// Called after the directional shot; it runs ResetState.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUp = (act, cmd) =>
        {
            act.mSkillInfo.ResetState();
        };

        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_COMMON);

            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            SkillTriggerList trigger = pointUp.mTriggerList;

            // Passes 1021 as Make's first argument, where most directional shoots in these setups
            // pass 1001.
            KDirShoot commonShoot = KDirShoot.Make(1021, false, false, true, true);

            commonShoot.mHandler = funcPointUp;
            pointUp.mComHandler = commonShoot;
            pointUp.Active = true;
        }
    }


    /// <summary>
    /// 影分身 64303
    /// </summary>
    public class YingFenShen
    {
        /// <summary>
        /// Cancel handler. It clears drag, firing, fire-UI and direction flags, then calls
        /// ResetSkillState.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUpForce = (act, cmd) =>
        {
            act.mSkillInfo.mIsDrag = false;
            act.mSkillInfo.mFiring = false;
            act.mSkillInfo.mFireStateUI = false;
            act.mSkillInfo.mSettingDir = false;
            act.mSkillInfo.ResetSkillState();
        };
        /// <summary>
        /// Release handler. It clears drag, fire-UI and direction flags but leaves mFiring
        /// untouched and calls no reset.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUpShoot = (act, cmd) =>
        {
            act.mSkillInfo.mIsDrag = false;
            act.mSkillInfo.mFireStateUI = false;
            act.mSkillInfo.mSettingDir = false;
        };

        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_CONFIRM);

            SkillTriggerList trigger = null;


            KSkPointDownShoot downShoot = new KSkPointDownShoot();
            status.AddAction(skillID, idx, downShoot);

            trigger = downShoot.mTriggerList;
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.ALLOW_CHARGE);// 技能按下
            trigger.Deactive(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.JOYSTICK_DRAG);// 滚轮和后撤键
            // Unlike the Viktor and Willo chains, the press is also enabled in JOYSTICK_SKILL.
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.JOYSTICK_SKILL);
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.JOYSTICK_MOVE);

            downShoot.mComHandler = KCommonCalDir.Make();
            downShoot.Active = true;


            KSkContinueShoot continueShoot = new KSkContinueShoot();
            status.AddAction(skillID, idx, continueShoot);

            trigger = continueShoot.mTriggerList;
            trigger.Active(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.ALLOW_CHARGE);
            trigger.Deactive(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.JOYSTICK_DRAG);
            trigger.Active(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.JOYSTICK_SKILL);
            trigger.Active(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.JOYSTICK_MOVE);

            continueShoot.mComDirHandler = KCommonSetDir.Make(true);
            continueShoot.Active = false;

            KSkCancel cancel = new KSkCancel(true);
            status.AddAction(skillID, idx, cancel);

            trigger = cancel.mTriggerList;
            // The cancel is enabled only for WHEEL_ON in JOYSTICK_DRAG.
            trigger.Active(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_DRAG);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_SKILL);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.ALLOW_CHARGE);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_MOVE);

            cancel.mHandler = funcPointUpForce;
            cancel.Active = false;


            KSkPointUpShoot pointUpShoot = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUpShoot);

            trigger = pointUpShoot.mTriggerList;
            // The release is enabled only in JOYSTICK_DRAG, so it fires only after a drag.
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.ALLOW_CHARGE);// 技能按下
            trigger.Active(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.JOYSTICK_DRAG);// 滚轮和后撤键
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.JOYSTICK_SKILL);
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.JOYSTICK_MOVE);

            // Although named noEntity, this is a KDirShoot, and its handler is funcPointUpShoot.
            KDirShoot noEntity = KDirShoot.Make(1001, false, false, true, true);
            noEntity.mHandler = funcPointUpShoot;

            pointUpShoot.mComHandler = noEntity;
            pointUpShoot.Active = false;
        }
    }
}
