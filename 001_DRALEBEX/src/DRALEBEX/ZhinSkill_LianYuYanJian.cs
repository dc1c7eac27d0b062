/*
 * Sets up a directional skill from three actions. The point-down action is active and sets
 * direction while updating; the cancel action and the point-up directional shoot both start
 * inactive. The cancel and point-up trigger lists mirror the point-down one: they turn on 1 and
 * turn off 2, 4 and 6, where point-down does the opposite.
 */
using System;

namespace DRALEBEX 
{
    public class ZhinSkill_LianYuYanJian
    {
        public ZhinSkill_LianYuYanJian()
        {
            
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList triggerList = null;

            KSkPointDownShoot ZKPE = new KSkPointDownShoot();
            status.AddAction(skillID, idx, ZKPE);
            triggerList = ZKPE.mTriggerList;
            triggerList.Active(0, 4);
            triggerList.Deactive(0, 1);
            triggerList.Active(0, 2);
            triggerList.Active(0, 6);

            ZKPE.mUpdateHandler = KCommonSetDir.Make(false);

            ZKPE.Active = true;

            //技能释放时终止 技能
            KSkCancel penC = new KSkCancel(false);
            status.AddAction(skillID, idx, penC);
            triggerList = penC.mTriggerList;
            triggerList.Active(3, 1);
            triggerList.Deactive(3, 2);
            triggerList.Deactive(3, 4);
            triggerList.Deactive(3, 6);

            // Cancelling clears the drag, firing, firing-UI and direction-setting flags on the
            // skill info.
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

            //1释放技能
            KSkPointUpShoot penA = new KSkPointUpShoot();
            status.AddAction(skillID, idx, penA);
            triggerList = penA.mTriggerList;
            triggerList.Deactive(1, 4);
            triggerList.Active(1, 1);
            triggerList.Deactive(1, 2);
            triggerList.Deactive(1, 6);
            KDirShoot dirShoot = KDirShoot.Make(1001, true, true, false, true, null);
            // A failed directional shot clears the firing, firing-UI and direction-setting flags
            // but leaves mIsDrag as it was.
            dirShoot.mHandlerFail = (KBaseSkillAction act1, CmdSkillCtrl cmd) =>
              {
                  KSkillInfo info1 = act1.mSkillInfo;
                  info1.mFiring = false;
                  info1.mFireStateUI = false;
                  info1.mSettingDir = false;
              };
            penA.mComHandler = dirShoot;
            penA.Active = false;
        }
    }
}
