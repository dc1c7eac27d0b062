/*
 * Sets up a two-release skill whose state lives in the skill info's mTag. A press fires only while
 * mTag is 0, and dragging reuses one direction handler for both update paths. The point-up-stop
 * handler alternates between two outcomes. When mTag is 0 it just sets mTag to 1, which blocks
 * further shots. When mTag is 1 it resets mTag to 0, rewrites its trigger switches, clears the
 * firing UI and force-stops the skill. So the first release arms the second, and the second
 * release ends the skill.
 */
using System;
using UnityEngine;

namespace DRALEBEX 
{
    public class AndroxusFanShe
    {
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            KSkillInfo si = status.GetSkillInfoBySkillID(skillID);
            // mTag starts at 0 so the first press passes shoot1's condition.
            si.mTag = 0;
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList TL = null;

            KSkPointDownShoot action1 = new KSkPointDownShoot();
            status.AddAction(skillID, idx, action1);
            TL = action1.mTriggerList;
            TL.Active(0, 3);
            TL.Active(0, 2);
            TL.Active(0, 12);
            // Both this shoot and the change-dir handler are put in manual mode with the same
            // RANGE.
            KCommonShoot shoot1 = KCommonShoot.Make(1001, true, false, null).ManualMode(RANGE);
            // The closure reads si at call time, so it sees mTag as toggled by the release handler
            // below.
            shoot1.mConditional2 = (KBaseSkillAction act) => { return si.mTag == 0; };
            action1.mComHandler = shoot1;

            KAnimAngleInfo angleInfo = null;
            // angleInfo is read once here; the closures keep this captured reference and never
            // look it up again.
            if (status != null && status.Parent != null && status.Parent.AngleInfo != null)
                angleInfo = status.Parent.AngleInfo;
            // K gives the closures a fixed reference to shoot1 for the firing-UI calls.
            KCommonShoot K = shoot1;
            shoot1.mHandler = (KBaseSkillAction action, CmdSkillCtrl cmd) =>
            {
                angleInfo.mStatus.SetFiringUITrue<KCommonShoot>(K);
                action.mSkillInfo.UserInfo.ShowBorder = true;
                action.mSkillInfo.mFireStateUI = true;
            };
            Action<KBaseSkillAction, CmdSkillCtrl> handlerLack2 = (action, cmd) =>
            {
                angleInfo.mStatus.SetFiringUIFalse<KCommonShoot>(K);
                action.mSkillInfo.mFireStateUI = false;
            };
            shoot1.mLackofPower = handlerLack2;
            // A failed shot resets the whole skill state instead of single flags.
            shoot1.mHandlerFail = (action, cmd) => { action.mSkillInfo.ResetSkillState(); };
            action1.Active = true;

            KSkContinueShoot action2 = new KSkContinueShoot();
            status.AddAction(skillID, idx, action2);
            TL = action2.mTriggerList;
            TL.Active(2, 3);
            TL.Deactive(2, 1);
            TL.Deactive(2, 12);
            KCommonChangeDir shoot2 = KCommonChangeDir.Make(true, false).ManualMode(RANGE);
            // The same shoot2 object serves as action1's update handler and action2's direction
            // handler.
            action1.mUpdateHandler = shoot2;
            action2.mComDirHandler = shoot2;
            action2.Active = false;
            // Direction changes reuse shoot1's success handler, so the border and fire-state UI
            // are set the same way.
            shoot2.mHandler = shoot1.mHandler;
            shoot2.mLackofPower = handlerLack2;

            KSkPointUpStopShoot action3 = new KSkPointUpStopShoot();
            status.AddAction(skillID, idx, action3);
            TL = action3.mTriggerList;
            action3.Active = false;
            action3.mHandler = (action, cmd) => {
                if (si.mTag == 0)
                {
                    si.mTag = 1;
                    return;
                }
                si.mTag = 0;
                TL.Active(1, 1);
                TL.Deactive(1, 2);
                TL.Deactive(1, 3);
                TL.Deactive(1, 12);
                angleInfo.mStatus.SetFiringUIFalse<KCommonShoot>(K);
                action.mSkillInfo.mFireStateUI = false;
                action.mSkillInfo.Entry.ForceStop();
            };
        }

        /// <summary>
        /// Fixed-point 10, used as the manual-mode range for both handlers.
        /// </summary>
        static readonly LFixed RANGE = Fix.ToFix(10);
    }
}
