/*
 * Sets up a rotating skill from four actions. An active point-down action faces the caster's
 * front; a continuous direction action, a cancel action and a point-up directional shoot all start
 * inactive. The point-down and continuous lists turn on 2, 4 and 6 and turn off 1, while the
 * cancel and point-up lists do the reverse.
 */
using System;

namespace DRALEBEX 
{
    public class ZhinSkill_LieYanXuanFeng
    {
        public ZhinSkill_LieYanXuanFeng()
        {
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList triggerList = null;

            KSkPointDownShoot ZKPE = new KSkPointDownShoot();
            status.AddAction(skillID, idx, ZKPE);
            triggerList = ZKPE.mTriggerList;
            // These calls go through ZKPE.mTriggerList directly; the local triggerList holds the
            // same list.
            ZKPE.mTriggerList.Active(0, 4);
            ZKPE.mTriggerList.Deactive(0, 1);
            ZKPE.mTriggerList.Active(0, 2);
            ZKPE.mTriggerList.Active(0, 6);

            ZKPE.mComHandler = KCommonSelfFrontDir.Make();
            ZKPE.Active = true;

            //技能连续转向
            KSkContinueShoot ts = new KSkContinueShoot();
            status.AddAction(skillID, idx, ts);
            triggerList = ts.mTriggerList;
            triggerList.Active(2, 4);
            triggerList.Deactive(2, 1);
            triggerList.Active(2, 2);
            triggerList.Active(2, 6);

            ts.mComDirHandler = KCommonSetDir.Make(true);
            ts.Active = false;

            //技能释放时终止 技能
            KSkCancel penC = new KSkCancel(false);
            status.AddAction(skillID, idx, penC);
            triggerList = penC.mTriggerList;
            triggerList.Active(3, 1);
            triggerList.Deactive(3, 2);
            triggerList.Deactive(3, 4);
            triggerList.Deactive(3, 6);

            // Cancelling clears the drag, firing, firing-UI and direction-setting flags.
            Action<KBaseSkillAction, CmdSkillCtrl> act = (KBaseSkillAction act1, CmdSkillCtrl cmd) =>
            {
                KSkillInfo info1 = act1.mSkillInfo;
                info1.mIsDrag = false;
                info1.mFiring = false;
                info1.mFireStateUI = false;
                info1.mSettingDir = false;

            };

            penC.mHandler = act;
            penC.Active = false;

            KSkPointUpShoot penA = new KSkPointUpShoot();
            status.AddAction(skillID, idx, penA);
            triggerList = penA.mTriggerList;
            triggerList.Deactive(1, 4);
            triggerList.Active(1, 1);
            triggerList.Deactive(1, 2);
            triggerList.Deactive(1, 6);
            // No extra handler is attached to this directional shot, so releasing runs only what
            // KDirShoot.Make configured.
            penA.mComHandler = KDirShoot.Make(1001, false, false, false, true, null);

            penA.Active = false;
        }
    }
}
