/*
 * Sets UI type 1 and registers one active release action whose KCommonShoot clears mIsDrag and
 * mFireStateUI from its handler.
 */
using System;

namespace DRALEBEX
{
    public class LexZhanDouHuaChan
    {
        public LexZhanDouHuaChan() { }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList trigger = null;

            // The variable named pointDown holds a KSkPointUpShoot.
            KSkPointUpShoot pointDown = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointDown);

            trigger = pointDown.mTriggerList;

            // Unlike the other Lex skills, this uses KCommonShoot.Make with 1001 instead of
            // KCommonShootNew with 1.
            KCommonShoot shootScript = KCommonShoot.Make(1001, true, false);
            Action<KBaseSkillAction, CmdSkillCtrl> handler = (act, cmd) => {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFireStateUI = false;
            };
            shootScript.mHandler = handler;
            pointDown.mComHandler = shootScript;

            pointDown.Active = true;
        }
    }
}
