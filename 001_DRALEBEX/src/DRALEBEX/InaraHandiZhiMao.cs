/*
 * Builds a hold-to-charge skill from five actions that share one skill's trigger table: a press
 * action that fires a front-direction handler, an update action that grows the fire radius with
 * hold time and can break the skill, a drag action, a cancel action and a release action that
 * fires the shot. Only the press action starts active, and the others are added inactive. The
 * break and cancel handlers clear the same four flags and force-stop the skill, and only the break
 * handler also stops the display.
 */
using System;

namespace DRALEBEX
{
    public class InaraHandiZhiMao
    {
        public InaraHandiZhiMao() { }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
            status.SetSkillUiType(skillID, 2);
            SkillTriggerList trigger = null;

            KSkPointDownShoot down = new KSkPointDownShoot();
            status.AddAction(skillID, idx, down);

            // Press rules use 0 as their first argument, while the later actions use 2, 3 and 1,
            // so each list's rules carry their own index.
            trigger = down.mTriggerList;
            trigger.Active(0, 4);
            trigger.Deactive(0, 1);
            trigger.Active(0, 12);
            trigger.Active(0, 2);
            trigger.Active(0, 6);

            KCommonSelfFrontDirNew shootScript = KCommonSelfFrontDirNew.Make(50, false, false, true, true);
            down.mComHandler = shootScript;
            down.Active = true;

            // The update starts inactive further down, and its three handler slots are radius
            // growth, the break check and direction setting, in that order.
            KSkUpdate update = new KSkUpdate();
            update.UpdateCmd = true;
            status.AddAction(skillID, idx, update);

            KDoHandle updateHandle = new KDoHandle();
            updateHandle.mOnHandle = (act, cmd) => {
                KSkillInfo snap = act.mSkillInfo;
                TBL.X_Skill.Data.Values info = snap.Record;
                // Hold time is the frames since the press times the per-frame time, divided by
                // storage_capacity__time and capped at 1, so charging stops growing at full
                // capacity.
                LFixed downFrame = FrameInfo.CurFrame - snap.PointDownFrame;
                LFixed totalTime = downFrame * GameConfig.FTime;
                LFixed capacity = Fix.ToFix(info.storage_capacity__time);
                LFixed timerLerp =  totalTime / capacity;
                timerLerp = LFixed.Min(timerLerp, LFixed.one);

                LFixed minLerp = LFixed.one - timerLerp;
                // This is a linear blend from fire_radius to max_fire_radius. With fire_radius 2,
                // max_fire_radius 6 and half the capacity held, lerp 0.5 gives radius 4 and an
                // added radius of 2; at or past full capacity the added radius stays at 4.
                LFixed radius = Fix.ToFix(info.fire_radius) * minLerp + Fix.ToFix( info.max_fire_radius) * timerLerp;
                snap.AccumulatePowerAddRadius = radius - Fix.ToFix(info.fire_radius);
            };
            update.mUpdateHandler = updateHandle;

            // 不满足闭合 取消蓄力就打断不释放技能
            KCheakBreak updateHandle2 = new KCheakBreak();
            // This clears the drag, firing, UI and direction flags, resets and force-stops the
            // skill, then stops its display by SkillID.
            updateHandle2.mOnBreak = (act, cmd) => {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
                act.mSkillInfo.ResetSkillState();
                act.mSkillInfo.ForceStopSkill(true);
                act.mSkillInfo.Entity.KDisplay.StopSkill(act.mSkillInfo.SkillID);
            };
            update.mUpdateHandler2 = updateHandle2;

            update.mUpdateHandler3 = KCommonSetDir.Make(false);
            update.Active = false; 

            // The drag rules, with index 2, match the press rules for 4, 1, 2 and 6 but give no
            // rule for 12.
            KSkContinueShoot drag = new KSkContinueShoot();
            status.AddAction(skillID, idx, drag);

            trigger = drag.mTriggerList;
            trigger.Active(2, 4);
            trigger.Deactive(2, 1);
            trigger.Active(2, 2);
            trigger.Active(2, 6);

            drag.Active = false;

            KSkCancel cancel = new KSkCancel(true);
            status.AddAction(skillID, idx, cancel);

            trigger = cancel.mTriggerList;
            // The cancel rules invert the press rules: 1 activates, while 12, 2, 4 and 6
            // deactivate.
            trigger.Active(3, 1);
            trigger.Deactive(3, 12);
            trigger.Deactive(3, 2);
            trigger.Deactive(3, 4);
            trigger.Deactive(3, 6);

            Action<KBaseSkillAction, CmdSkillCtrl> handler = (act, cmd) => {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
                act.mSkillInfo.ResetSkillState();
                act.mSkillInfo.ForceStopSkill(true);
            };
            cancel.mHandler = handler;
            cancel.Active = false;


            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);

            trigger = pointUp.mTriggerList;
            // The release rules list the same states as the cancel rules, with the same active or
            // inactive sense for each.
            trigger.Deactive(1, 4);
            trigger.Active(1, 1);
            // The index here is 1, like the other deactivations on this list.
            trigger.Deactive(1, 12);
            trigger.Deactive(1, 2);
            trigger.Deactive(1, 6);

            // The shot is created by KCommonShootNew.Make but stored as a KCommonShoot, and no
            // handler is attached to it here.
            KCommonShoot shoot = KCommonShootNew.Make(1, false, false);
            pointUp.mComHandler = shoot;
            pointUp.Active = false;
        }
    }
}
