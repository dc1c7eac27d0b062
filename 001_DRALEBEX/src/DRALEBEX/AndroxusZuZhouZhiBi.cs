/*
 * Registers a single point-up action for one skill with UI type 2; the action starts active. Its
 * shoot handler comes from KCommonShootNew.Make, and a successful shot only sets the skill's
 * mFiring flag to true, leaving the other flags untouched.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class AndroxusZuZhouZhiBi
    {
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, 2);

            SkillTriggerList TL = null;

            KSkPointUpShoot action1 = new KSkPointUpShoot();
            status.AddAction(skillID, idx, action1);
            TL = action1.mTriggerList;

            KCommonShoot shoot1 = KCommonShootNew.Make(1,true, false);
            shoot1.mHandler = (KBaseSkillAction action, CmdSkillCtrl cmd) =>
            {
                // Nothing here clears mFiring again.
                action.mSkillInfo.mFiring = true;
            };
            action1.mComHandler = shoot1;
            action1.Active = true;
        }
    }
}
