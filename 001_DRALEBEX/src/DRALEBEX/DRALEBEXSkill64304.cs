/*
 * Two near-identical setups, each a single active point-up action with a directional shoot whose
 * handler sets mFiring and mFireStateUI to true. They differ only in UI type: E_COMMON for the
 * first and E_CONFIRM for the second. Nothing here sets either flag back to false.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 泰亚文必杀主技能冲刺 32304
    /// </summary>
    public class TyranRealPower1
    {
        /// <summary>
        /// Sets both firing flags after the shot; clearing them is left to code outside this class.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUp = (act, cmd) =>
        {
            act.mSkillInfo.mFiring = true;
            act.mSkillInfo.mFireStateUI = true;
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

            // This rule is added to the point-up action's list but keyed on BTN_POINT_DOWN with
            // JOYSTICK_MOVE.
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.JOYSTICK_MOVE);

            KDirShoot commonShoot = KDirShoot.Make(1001, false, false, true, true);

            commonShoot.mHandler = funcPointUp;
            pointUp.mComHandler = commonShoot;
            pointUp.Active = true;
        }
    }

    /// <summary>
    /// 泰亚文超必杀主技能冲刺 64310 是滚轮技能
    /// </summary>
    public class TyranRealPower2
    {
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUp = (act, cmd) =>
        {
            act.mSkillInfo.mFiring = true;
            act.mSkillInfo.mFireStateUI = true;
        };

        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_CONFIRM);

            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            SkillTriggerList trigger = pointUp.mTriggerList;
            // This is the same BTN_POINT_DOWN/JOYSTICK_MOVE rule as TyranRealPower1.
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.JOYSTICK_MOVE);


            KDirShoot commonShoot = KDirShoot.Make(1001, false, false, true, true);

            commonShoot.mHandler = funcPointUp;
            pointUp.mComHandler = commonShoot;
            pointUp.Active = true;
        }
    }
}
