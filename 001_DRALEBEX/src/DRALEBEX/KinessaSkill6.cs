/*
 * Builds an active press action plus inactive drag, cancel and release actions. The press handler
 * is a KCommonSelfFrontDir with SetFiring turned off, and the drag action sets direction. The
 * cancel clears the drag, firing, UI and direction flags and resets skill state, and the release
 * fires a plain KCommonShoot with no handler.
 */
using System;

namespace DRALEBEX
{
    public class KinessaSkill6
    {
        public KinessaSkill6() {
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 2);
            SkillTriggerList trigger = null;

            // 初始技能
            KSkPointDownShoot down = new KSkPointDownShoot();
            status.AddAction(skillID, idx, down);

            // 条件激活
            trigger = down.mTriggerList;
            // The press and drag rules match state for state, and the release list inverts them.
            trigger.Active(0, 4);
            trigger.Deactive(0, 1);
            trigger.Active(0, 2);
            trigger.Active(0, 6);

            KCommonSelfFrontDir shootScript = KCommonSelfFrontDir.Make(1000, false, false, true, true);
            // SetFiring is turned off on the press handler after Make and before it is attached.
            shootScript.SetFiring = false;
            down.mComHandler = shootScript;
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


            KSkCancel cancel = new KSkCancel(true);
            status.AddAction(skillID, idx, cancel);

            trigger = cancel.mTriggerList;
            // The cancel rules activate on 1 and deactivate 2 and 4; unlike the release list, they
            // give no rule for 6.
            trigger.Active(3, 1);
            trigger.Deactive(3, 2);
            trigger.Deactive(3, 4);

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
            trigger.Deactive(1, 2);
            trigger.Deactive(1, 6);

            // No success or failure handler is attached to the release shot.
            KCommonShoot shoot = KCommonShoot.Make(1001, false, false);
            pointUp.mComHandler = shoot;
            pointUp.Active = false;
        }
    }
}
