/*
 * Registers four actions for one skill on the status object, in the order point-down, continue,
 * cancel, point-up. Each action's trigger list gets a fixed set of numbered switches. The first
 * argument equals the number in that action's variable name, so the blocks must stay aligned when
 * one is changed. Only the point-down action starts active. The point-up action fires a
 * directional shot, and both the cancel handler and that shot's failure handler clear the skill's
 * firing and direction flags.
 */
using System;
using UnityEngine;

namespace DRALEBEX 
{
    public class AndroxusAnYingBu
    {
        /// <summary>
        /// skillID and idx go unchanged to every AddAction call, so all four actions attach to the
        /// same skill slot on status.
        /// </summary>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList TL = null;

            // Point-down turns switches 4, 2 and 6 on and 1 off, and takes its direction from the
            // owner's facing.
            KSkPointDownShoot action0 = new KSkPointDownShoot();
            status.AddAction(skillID, idx, action0);
            TL = action0.mTriggerList;
            TL.Active(0, 4);
            TL.Deactive(0, 1);
            TL.Active(0, 2);
            TL.Active(0, 6);
            action0.mComHandler = KCommonSelfFrontDir.Make();
            action0.Active = true;

            // The continue action repeats slot 0's switch pattern on slot 2, and its direction
            // handler comes from KCommonSetDir.Make(true).
            KSkContinueShoot action2 = new KSkContinueShoot();
            status.AddAction(skillID, idx, action2);
            TL = action2.mTriggerList;
            TL.Active(2, 4);
            TL.Deactive(2, 1);
            TL.Active(2, 2);
            TL.Active(2, 6);
            action2.mComDirHandler = KCommonSetDir.Make(true);
            action2.Active = false;

            KSkCancel action3 = new KSkCancel(false);
            status.AddAction(skillID, idx, action3);
            TL = action3.mTriggerList;
            TL.Active(3, 1);
            TL.Deactive(3, 2);
            TL.Deactive(3, 4);
            TL.Deactive(3, 6);
            // Cancel clears four flags including mIsDrag; the shot failure handler below clears
            // the same flags except mIsDrag.
            Action<KBaseSkillAction, CmdSkillCtrl> handlerAct1 = (act, cmd) => { act.mSkillInfo.mIsDrag = false; act.mSkillInfo.mFiring = false; act.mSkillInfo.mFireStateUI = false; act.mSkillInfo.mSettingDir = false; };
            action3.mHandler = handlerAct1;
            action3.Active = false;

            // Point-up inverts the pattern: switch 1 on and 4, 2 and 6 off.
            KSkPointUpShoot action1 = new KSkPointUpShoot();
            status.AddAction(skillID, idx, action1);
            TL = action1.mTriggerList;
            TL.Deactive(1, 4);
            TL.Active(1, 1);
            TL.Deactive(1, 2);
            TL.Deactive(1, 6);
            KDirShoot shoot1 = KDirShoot.Make(1001,false, true, false, true);
            shoot1.mHandlerFail = (act, cmd) => { act.mSkillInfo.mFiring = false; act.mSkillInfo.mFireStateUI = false; act.mSkillInfo.mSettingDir = false; };
            action1.mComHandler = shoot1;
            action1.Active = false;
        }
    }
}
