/*
 * Registers one active point-up action for a skill with UI type 2. The action fires a directional
 * shot from KDirShoot.Make(1001, …). When the shot succeeds, its handler calls ResetState on the
 * skill info.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class AndroxusZuoLun
    {
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, 2);
            KSkPointUpShoot action1 = new KSkPointUpShoot();
            status.AddAction(skillID, idx, action1);
            SkillTriggerList TL = action1.mTriggerList;

            // These Make arguments differ from the AndroxusAnYingBu point-up shot only in the
            // fourth flag, true here.
            KDirShoot shoot1 = KDirShoot.Make(1001, false, true, true, true);
            shoot1.mHandler = (KBaseSkillAction act, CmdSkillCtrl cmd) => { act.mSkillInfo.ResetState(); };
            action1.mComHandler = shoot1;
            action1.Active = true;
        }
    }
}
