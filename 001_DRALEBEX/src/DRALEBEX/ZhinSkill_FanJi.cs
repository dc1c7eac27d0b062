/*
 * Sets up a toggled firing skill from three actions: an active point-down shoot, plus a
 * continuous-direction action and a point-up stop action that both start inactive. The skill
 * info's mTag tracks the toggle: the shoot condition allows firing only while mTag is 0, and the
 * stop handler flips it. The firing-UI flag is set through the owner's angle status and cleared on
 * lack of power or on the second release.
 */
using System;

namespace DRALEBEX 
{
    /// <summary>
    /// 慑仁(非menu)技能－防卫
    /// </summary>
    public class ZhinSkill_FanJi
    {
        public ZhinSkill_FanJi()
        {

        }
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            KSkillInfo si = status.GetSkillInfoBySkillID(skillID);
            si.mTag = 0;
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList triggerList = null;

            KSkPointDownShoot ZKPE = new KSkPointDownShoot();
            status.AddAction(skillID, idx, ZKPE);
            triggerList = ZKPE.mTriggerList;
            triggerList.Active(0, 3);
            triggerList.Active(0, 2);

            KCommonShoot com = KCommonShoot.Make(1001, true, true, null);
            com.mConditional2 = (KBaseSkillAction act) =>
            {
                return si.mTag == 0;
            };
            ZKPE.mComHandler = com;

            // The handlers below read aai when they run, using the value captured here.
            KAnimAngleInfo aai = null;

            if (null != status && null != status.Parent && null != status.Parent.AngleInfo)
            {
                aai = status.Parent.AngleInfo;
            }

            // The same object is passed to SetFiringUITrue and SetFiringUIFalse, so both calls
            // name the same key.
            KCommonShoot key = com;

            com.mHandler = (KBaseSkillAction action, CmdSkillCtrl cmd) =>
            {
                aai.mStatus.SetFiringUITrue(key);
                action.mSkillInfo.mFireStateUI = true;
            };

            Action<KBaseSkillAction, CmdSkillCtrl> failact = (KBaseSkillAction action, CmdSkillCtrl cmd) =>
            {
                aai.mStatus.SetFiringUIFalse(key);
                action.mSkillInfo.mFireStateUI = false;
            };

            com.mLackofPower = failact;
            ZKPE.Active = true;

            KSkContinueShoot smw = new KSkContinueShoot();
            status.AddAction(skillID, idx, smw);
            triggerList = smw.mTriggerList;
            triggerList.Active(2, 3);
            triggerList.Deactive(2, 1);

            // One direction handler serves as both the point-down update handler and the
            // continuous action's direction handler, and it reuses the shoot and lack-of-power
            // handlers.
            KCommonChangeDir com2 = KCommonChangeDir.Make(true, false);
            ZKPE.mUpdateHandler = com2;

            smw.mComDirHandler = com2;

            smw.Active = false;

            com2.mHandler = com.mHandler;
            com2.mLackofPower = failact;

            KSkPointUpStopShoot shoot = new KSkPointUpStopShoot();
            status.AddAction(skillID, idx, shoot);
            triggerList = shoot.mTriggerList;

            shoot.Active = false;

            // The first release with mTag 0 only sets mTag to 1 and returns, leaving the skill
            // running. The next release resets mTag to 0 and changes this stop action's own
            // trigger list, because the captured local was last assigned to it. It then clears the
            // firing UI and force-stops the skill.
            shoot.mHandler = (KBaseSkillAction action, CmdSkillCtrl cmd) =>
            {
                if (si.mTag == 0)
                {
                    si.mTag = 1;
                    return;
                }
                else
                {
                    si.mTag = 0;
                }
                triggerList.Active(1, 1);
                triggerList.Deactive(1, 2);
                triggerList.Deactive(1, 3);

                aai.mStatus.SetFiringUIFalse(key);
                action.mSkillInfo.mFireStateUI = false;
                action.mSkillInfo.Entry.ForceStop();
            };
        }
    }
}
