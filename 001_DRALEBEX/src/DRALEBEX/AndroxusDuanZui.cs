/*
 * Registers the four-action point-down, continue, cancel, point-up sequence for one skill, with
 * the same trigger switches as the AndroxusAnYingBu setups. It differs from them in three places.
 * The point-down direction comes from KCommonCalDir instead of the owner's facing. The cancel
 * action is built with true and also calls ResetSkillState. The point-up shot uses its own Make
 * arguments and has no failure handler. Only the point-down action starts active.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class AndroxusDuanZui
    {
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList TL = null;

            KSkPointDownShoot action0 = new KSkPointDownShoot();
            status.AddAction(skillID, idx, action0);
            TL = action0.mTriggerList;
            TL.Active(0, 4);
            TL.Deactive(0, 1);
            TL.Active(0, 2);
            TL.Active(0, 6);
            // Direction is computed by KCommonCalDir rather than copied from the owner's front.
            action0.mComHandler = KCommonCalDir.Make();
            action0.Active = true;

            KSkContinueShoot action2 = new KSkContinueShoot();
            status.AddAction(skillID, idx, action2);
            TL = action2.mTriggerList;
            TL.Active(2, 4);
            TL.Deactive(2, 1);
            TL.Active(2, 2);
            TL.Active(2, 6);
            action2.mComDirHandler = KCommonSetDir.Make(true);
            action2.Active = false;

            KSkCancel action3 = new KSkCancel(true);
            status.AddAction(skillID, idx, action3);
            TL = action3.mTriggerList;
            TL.Active(3, 1);
            TL.Deactive(3, 2);
            TL.Deactive(3, 4);
            TL.Deactive(3, 6);
            // ResetSkillState runs last, after the individual flags have already been cleared.
            Action<KBaseSkillAction, CmdSkillCtrl> handlerAct = (act, cmd) => { act.mSkillInfo.mIsDrag = false; act.mSkillInfo.mFiring = false; act.mSkillInfo.mFireStateUI = false; act.mSkillInfo.mSettingDir = false; act.mSkillInfo.ResetSkillState(); };
            action3.mHandler = handlerAct;
            action3.Active = false;

            KSkPointUpShoot action1 = new KSkPointUpShoot();
            status.AddAction(skillID, idx, action1);
            TL = action1.mTriggerList;
            // Point-up enables only switch 1, the inverse of the other three slots.
            TL.Deactive(1, 4);
            TL.Active(1, 1);
            TL.Deactive(1, 2);
            TL.Deactive(1, 6);
            // No mHandlerFail is set, so a failed shot here leaves the flags as they were.
            action1.mComHandler = KDirShoot.Make(1009, false, false, false, true);
            action1.Active = false;
        }
    }
}
