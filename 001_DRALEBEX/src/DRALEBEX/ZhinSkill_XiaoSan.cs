/*
 * Sets up a skill with a single active point-up action. Its shoot handler, built by
 * KCommonShootNew.Make, marks the skill as firing in both state and UI when it runs.
 */
using System;

namespace DRALEBEX 
{
    public class ZhinSkill_XiaoSan
    {
        public ZhinSkill_XiaoSan()
        {
            
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList triggerList = null;

            KSkPointUpShoot p2f = new KSkPointUpShoot();
            status.AddAction(skillID, idx, p2f);
            triggerList = p2f.mTriggerList;

            // KCommonShootNew.Make returns a KCommonShoot, so its mHandler slot takes the firing
            // callback.
            KCommonShoot com = KCommonShootNew.Make(1, false, true);

            Action<KBaseSkillAction, CmdSkillCtrl> hanlde = (KBaseSkillAction action, CmdSkillCtrl cmd) =>
            {
                action.mSkillInfo.mFireStateUI = true;
                action.mSkillInfo.mFiring = true;
            };
            com.mHandler = hanlde;

            p2f.mComHandler = com;

            p2f.Active = true;
        }
    }
}
