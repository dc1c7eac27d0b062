/*
 * Sets UI type 1 and registers one active release action; its KCommonShootNew shot clears mIsDrag
 * and mFireStateUI from its handler.
 */
using System;

namespace DRALEBEX
{
    public class LexShenPan
    {
        public LexShenPan() { }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList trigger = null;


            // The variable named pointDown holds a KSkPointUpShoot.
            KSkPointUpShoot pointDown = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointDown);

            trigger = pointDown.mTriggerList;

            // The flags here are false and then true, the reverse of LexJueXing and
            // LexZhuiBuDaoDi.
            KCommonShoot shootScript = KCommonShootNew.Make(1, false, true);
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
