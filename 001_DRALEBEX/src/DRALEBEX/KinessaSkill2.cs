/*
 * Builds a three-action skill: an active press action with a self-front direction handler, then a
 * cancel action and a release action that are both added inactive. The cancel handler clears the
 * drag, firing, UI and direction flags and resets skill state, while the release shot sets firing
 * and UI back to true. Trigger rules with indexes 0, 3 and 1 belong to those three actions in
 * turn.
 */
using System;

namespace DRALEBEX
{
    public class KinessaSkill2
    {
        public KinessaSkill2() {
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList trigger = null;

            // 初始技能
            KSkPointDownShoot down = new KSkPointDownShoot();
            status.AddAction(skillID, idx, down);
            
            // 条件激活
            trigger = down.mTriggerList;
            // The press rules activate on 4 and 6 and deactivate on 1. The release list inverts
            // exactly that set, and the cancel list inverts it and also adds a deactivation for 2.
            trigger.Active(0, 4);
            trigger.Deactive(0, 1);
            trigger.Active(0, 6);


            KCommonSelfFrontDir shootsScript = KCommonSelfFrontDir.Make();
            down.mComHandler = shootsScript;
            down.Active = true;


            KSkCancel cancel = new KSkCancel(true);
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
                act.mSkillInfo.ResetSkillState();
            };
            cancel.mHandler = handler;
            cancel.Active = false; 


            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);

            trigger = pointUp.mTriggerList;
            trigger.Deactive(1, 4);
            trigger.Active(1, 1);
            trigger.Deactive(1, 6);

            KDirShootNew shoot = KDirShootNew.Make(1, false, false, false);
            shoot.mHandler = (act, cmd) =>
            {
                act.mSkillInfo.mFiring = true;
                act.mSkillInfo.mFireStateUI = true;
            };
            pointUp.mComHandler = shoot;
            pointUp.Active = false; 
        }
    }
}
