/*
 * Registers one active release action whose KCommonShootNew shot clears mIsDrag and mFireStateUI
 * from its handler and leaves mFiring as it is.
 */
using System;

namespace DRALEBEX
{
    public class LexJueXing
    {
        public LexJueXing() { }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 2);
            SkillTriggerList trigger = null;

            // The variable named pointDown holds a KSkPointUpShoot.
            KSkPointUpShoot pointDown = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointDown);

            trigger = pointDown.mTriggerList;

            // The shot is created through KCommonShootNew with 1, true and false, but stored as a
            // KCommonShoot.
            KCommonShoot shootScript = KCommonShootNew.Make(1, true, false);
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
