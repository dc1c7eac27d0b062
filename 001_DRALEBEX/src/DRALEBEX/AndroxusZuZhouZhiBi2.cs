/*
 * Registers one active point-up action for a skill with UI type 1. The action fires a directional
 * shot built by KDirShootNew.Make. When the shot succeeds, its handler calls ResetState on the
 * skill info.
 */
using UnityEngine;

namespace DRALEBEX 
{
    public class AndroxusZuZhouZhiBi2
    {
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, 1);

            KSkPointUpShoot action1 = new KSkPointUpShoot();
            status.AddAction(skillID, idx, action1);
            SkillTriggerList TL = action1.mTriggerList;

            KDirShootNew shoot1 = KDirShootNew.Make(1, false, false, true);
            // On success the skill state resets right after the shot.
            shoot1.mHandler = (KBaseSkillAction act, CmdSkillCtrl cmd) => { act.mSkillInfo.ResetState(); };
            action1.mComHandler = shoot1;
            action1.Active = true;
        }
    }
}
