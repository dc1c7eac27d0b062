/*
 * Builds four actions: an active press action using KCommonSelfFrontDir, then inactive drag,
 * cancel and release actions. This variant builds its cancel with false, and its cancel handler
 * clears the four flags without calling ResetSkillState. The release KDirShoot has only a failure
 * handler, which clears the firing, UI and direction flags, and nothing is attached for success
 * here.
 */
using System;

namespace DRALEBEX
{
    public class KinessaSkill4
    {
        public KinessaSkill4() {
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList trigger = null;

            // 初始技能
            KSkPointDownShoot down = new KSkPointDownShoot();
            status.AddAction(skillID, idx, down);

            trigger = down.mTriggerList;
            // The press and drag rules are identical, and the cancel and release lists both invert
            // them.
            trigger.Active(0, 4);
            trigger.Deactive(0, 1);
            trigger.Active(0, 2);
            trigger.Active(0, 6);

            // Make is called here with no arguments.
            down.mComHandler = KCommonSelfFrontDir.Make();
            down.Active = true;


            KSkContinueShoot drag = new KSkContinueShoot();
            status.AddAction(skillID, idx, drag);

            trigger = drag.mTriggerList;
            trigger.Active(2, 4);
            trigger.Deactive(2, 1);
            trigger.Active(2, 2);
            trigger.Active(2, 6);

            drag.mComDirHandler = KCommonSetDir.Make(true);
            drag.Active = false; 


            // This cancel is built with false, while the other cancel actions in these skills pass
            // true.
            KSkCancel cancel = new KSkCancel(false);
            status.AddAction(skillID, idx, cancel);

            trigger = cancel.mTriggerList;
            trigger.Active(3, 1);
            trigger.Deactive(3, 2);
            trigger.Deactive(3, 4);
            trigger.Deactive(3, 6);

            Action<KBaseSkillAction, CmdSkillCtrl> handler = (act, cmd) => {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };
            cancel.mHandler = handler;
            cancel.Active = false; 


            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);

            trigger = pointUp.mTriggerList;
            trigger.Deactive(1, 4);
            trigger.Active(1, 1);
            trigger.Deactive(1, 2);
            trigger.Deactive(1, 6);

            KDirShoot shoot = KDirShoot.Make(1001, false, true, false, true);
            // A failure leaves mIsDrag untouched, unlike the cancel handler.
            shoot.mHandlerFail = (act, cmd) =>
            {
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };

            pointUp.mComHandler = shoot;
            pointUp.Active = false; 
        }
    }
}
