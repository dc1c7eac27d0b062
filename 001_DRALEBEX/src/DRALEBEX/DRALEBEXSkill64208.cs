/*
 * Three InitSkillLogic setups. Two of them register a single active point-up action with a
 * directional shoot. The third pairs a point-up shoot, enabled in BIG_SKILL_READY, with an
 * initially inactive point-down stop enabled in ALLOW_CHARGE. In that pair, the border, firing and
 * fire-UI flags set by a successful shot are cleared either by the shot's failure handler or by
 * the stop's handler.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 泰亚文冲锋枪主技能
    /// </summary>
    public class TyranSubmachine
    {
        /// <summary>
        /// Runs after the directional shot and calls ResetState.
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


            // A one-element list is passed as Make's extra sixth argument.
            List<int> buffers = new List<int>();
            buffers.Add(203003);
            KDirShoot commonShoot = KDirShoot.Make(1001, false, true, true, true, buffers);

            commonShoot.mHandler = funcPointUp;
            pointUp.mComHandler = commonShoot;
            pointUp.Active = true;
        }
    }

    /// <summary>
    /// 泰亚文微冲锋枪 超载
    /// </summary>
    public class TyranOverLoad
    {
        /// <summary>
        /// Despite its name, this only sets mFireStateUI to true. Nothing in this class sets it
        /// back to false.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUp = (act, cmd) =>
        {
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

            // The second flag is false here, where TyranSubmachine passes true.
            KDirShoot commonShoot = KDirShoot.Make(1001, false, false, true, true);

            commonShoot.mHandler = funcPointUp;
            pointUp.mComHandler = commonShoot;
            pointUp.Active = true;
        }
    }

    /// <summary>
    /// 泰亚文远程火箭筒 outer range 最高射程
    /// </summary>
    public class TyranDeliver
    {
        /// <summary>
        /// Run on a successful shot. It sets the border, fire-UI and firing flags, which are
        /// cleared by funcPointUpForceStop or by the shot's failure handler.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUp = (action, cmd) =>
        {
            action.mSkillInfo.UserInfo.ShowBorder = true;// 新的技能需求，大招施法时显示
            action.mSkillInfo.mFireStateUI = true;
            action.mSkillInfo.mFiring = true;
        };
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUpForceStop = (action, cmd) =>
        {
            action.mSkillInfo.mFiring = false;
            action.mSkillInfo.mFireStateUI = false;
            action.mSkillInfo.UserInfo.ShowBorder = false;
        };

        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_CONFIRM);


            SkillTriggerList trigger = null;

            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            trigger = pointUp.mTriggerList;
            // The release fires only in BIG_SKILL_READY and is disabled in ALLOW_CHARGE, the
            // reverse of the point-down stop below.
            trigger.Active(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.BIG_SKILL_READY);
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.ALLOW_CHARGE);


            KCommonShoot commonShoot = KCommonShoot.Make(1001, true, true);
            pointUp.mComHandler = commonShoot;
            // On failure, this clears the same three flags as the stop handler and then calls
            // ResetActiveState on the list that pointUp belongs to. The lambda captures pointUp
            // for that purpose.
            commonShoot.mHandlerFail = (action, cmd) =>
            {
                action.mSkillInfo.mFiring = false;
                action.mSkillInfo.mFireStateUI = false;
                action.mSkillInfo.UserInfo.ShowBorder = false;
                pointUp.mListBelong.ResetActiveState();
            };
            commonShoot.mHandler = funcPointUp;

            pointUp.Active = true;


            KSkPointDownStopShoot pointdowm = new KSkPointDownStopShoot();
            status.AddAction(skillID, idx, pointdowm);
            trigger = pointdowm.mTriggerList;
            // The stop listens on press, enabled in ALLOW_CHARGE and disabled in BIG_SKILL_READY.
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.ALLOW_CHARGE);
            trigger.Deactive(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.BIG_SKILL_READY);

            KCommonStop stop = new KCommonStop();
            // This uses mStopSkills, not the mForceStopSkills list used by the switcher skills,
            // and lists this skill's own id.
            stop.mStopSkills.Add(skillID);
            pointdowm.mCommonStop = stop;
            stop.mHandler = funcPointUpForceStop;
            // The stop starts inactive; only the point-up shoot is active after this call.
            pointdowm.Active = false;
        }
    }
}
