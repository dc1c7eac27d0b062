/*
 * Sets up a release shot and a stop action whose trigger rules mirror each other. A successful
 * release turns on the firing, UI and border flags. A failed one clears them and resets the active
 * state of the list that owns the release action. The stop action starts inactive, stops this same
 * skill and clears the same three flags.
 */
using System;

namespace DRALEBEX
{
    public class InaraShiQiang
    {
        public InaraShiQiang() {
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 1);
            SkillTriggerList trigger = null;

            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);

            trigger = pointUp.mTriggerList;
            // The release rules activate on 5 and deactivate on 4, and the stop action below uses
            // the opposite pair.
            trigger.Active(1, 5);
            trigger.Deactive(1, 4);

            KCommonShoot shoot = KCommonShoot.Make(1001, true, true, null);
            
            Action<KBaseSkillAction, CmdSkillCtrl> onFail = (act, cmd) => {
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false; //UI
                act.mSkillInfo.UserInfo.ShowBorder = false;
                // The lambda captures pointUp so that a failure can reset the active state of its
                // owning list.
                pointUp.mListBelong.ResetActiveState();
            };
            shoot.mHandlerFail = onFail;

            Action<KBaseSkillAction, CmdSkillCtrl> shootHandler = (action, cmd) =>
            {
                action.mSkillInfo.UserInfo.ShowBorder = true;
                action.mSkillInfo.mFireStateUI = true;
                action.mSkillInfo.mFiring = true;
            };
            shoot.mHandler = shootHandler;
            pointUp.mComHandler = shoot;

            pointUp.Active = true;

            KSkPointDownStopShoot charge = new KSkPointDownStopShoot();
            status.AddAction(skillID, idx, charge);

            trigger = charge.mTriggerList;
            trigger.Active(0, 4);
            trigger.Deactive(0, 5);

            KCommonStop stops = new KCommonStop();
            // The stop list holds only this skill's own ID.
            stops.mStopSkills.Add(skillID);
            charge.mCommonStop = stops;

            Action<KBaseSkillAction, CmdSkillCtrl> stopHandle = (act, cmd) => {
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false; //UI
                act.mSkillInfo.UserInfo.ShowBorder = false; 
            };
            stops.mHandler = stopHandle;
            charge.Active = false; 
        }
    }
}
