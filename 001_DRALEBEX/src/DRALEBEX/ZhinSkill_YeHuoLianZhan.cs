/*
 * Sets up a directional skill from four actions: an active point-down action using KCommonCalDir,
 * then a continuous direction action, a cancel action and a point-up directional shoot that start
 * inactive. As in the other directional setups, the point-down and continuous lists turn on 2, 4
 * and 6 and turn off 1, while cancel and point-up do the reverse. The UI type is 2 here rather
 * than 1.
 */
using System;

namespace DRALEBEX 
{
    public class ZhinSkill_YeHuoLianZhan
    {
        public ZhinSkill_YeHuoLianZhan()
        {

        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, 2);
            SkillTriggerList triggerList = null;

            KSkPointDownShoot ZKPE = new KSkPointDownShoot();
            status.AddAction(skillID, idx, ZKPE);
            triggerList = ZKPE.mTriggerList;
            ZKPE.mTriggerList.Active(0, 4);
            ZKPE.mTriggerList.Deactive(0, 1);
            ZKPE.mTriggerList.Active(0, 2);
            ZKPE.mTriggerList.Active(0, 6);

            ZKPE.mComHandler = KCommonCalDir.Make();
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
            KSkCancel penC = new KSkCancel(true);

            status.AddAction(skillID, idx, penC);
            triggerList = penC.mTriggerList;
            triggerList.Active(3, 1);
            triggerList.Deactive(3, 2);
            triggerList.Deactive(3, 4);
            triggerList.Deactive(3, 6);

            // Unlike the flag-by-flag cancel handlers elsewhere, this one clears only the drag and
            // direction flags and leaves the rest to ResetSkillState.
            Action<KBaseSkillAction, CmdSkillCtrl> act = (KBaseSkillAction act1, CmdSkillCtrl cmd) =>
            {
                KSkillInfo info1 = act1.mSkillInfo;
                info1.mIsDrag = false;
                info1.mSettingDir = false;
                info1.ResetSkillState();

            };

            penC.mHandler = act;
            penC.Active = false;

            //1释放技能
            KSkPointUpShoot penA = new KSkPointUpShoot();
            status.AddAction(skillID, idx, penA);
            triggerList = penA.mTriggerList;
            triggerList.Deactive(1, 4);
            triggerList.Active(1, 1);
            triggerList.Deactive(1, 2);
            triggerList.Deactive(1, 6);
            // A successful directional shot marks the skill as firing in both state and UI.
            Action<KBaseSkillAction, CmdSkillCtrl> act1 = (KBaseSkillAction action, CmdSkillCtrl cmd) =>
                {
                    action.mSkillInfo.mFireStateUI = true;
                    action.mSkillInfo.mFiring = true;
                };
            KDirShoot dirShoot = KDirShoot.Make(1001, false, true, true, true, null);
            dirShoot.mHandler = act1;
            penA.mComHandler = dirShoot;
            penA.Active = false;
        }
    }
}
