/*
 * Builds an aimed skill from four actions: an active press action and an inactive drag action that
 * both set direction through KCommonSetDir, an inactive cancel that clears flags and resets state,
 * and an inactive release that fires a KDirShoot with a match list and cooldown options. The
 * release handler clears the drag, UI and direction flags but leaves mFiring as it is, unlike the
 * cancel handler.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KinessaSkill3
    {
        public KinessaSkill3() {
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 2);
            SkillTriggerList trigger = null;

            // 初始技能
            KSkPointDownShoot down = new KSkPointDownShoot();
            status.AddAction(skillID, idx, down);

            // 条件激活
            trigger = down.mTriggerList;
            // The press and drag rules match for 4, 1, 2 and 6, and the cancel and release lists
            // both invert them.
            trigger.Active(0, 4);
            trigger.Deactive(0, 1);
            trigger.Active(0, 2);
            trigger.Active(0, 6);
            
            down.mComHandler = KCommonSetDir.Make(true);
            down.Active = true;


            KSkContinueShoot drag = new KSkContinueShoot();
            status.AddAction(skillID, idx, drag);

            trigger = drag.mTriggerList;
            trigger.Active(2, 4);
            trigger.Deactive(2, 1);
            trigger.Active(2, 2);
            trigger.Active(2, 6);

            // The drag action gets its own KCommonSetDir instance instead of sharing the press
            // one.
            drag.mComDirHandler = KCommonSetDir.Make(true);
            drag.Active = false; 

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
            trigger.Deactive(1, 2);
            trigger.Deactive(1, 6);

            // The match list holds 74 and 75, and the shoot receives the list object itself.
            List<int> matchSkills =  new List<int>()
            {
                74,
                75,
            };
            KDirShoot shoot = KDirShoot.Make(1001, false, true, true, true, matchSkills);

            // Both cooldown options are switched on for the release shot.
            shoot.mUseCheckCD = true;
            shoot.CDReset = true;

            Action<KBaseSkillAction, CmdSkillCtrl> windedUp = (act, cmd) =>
            {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };

            shoot.mHandler = windedUp;

            pointUp.mComHandler = shoot;
            pointUp.Active = false; 
        }
    }
}
