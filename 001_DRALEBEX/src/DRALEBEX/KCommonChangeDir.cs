/*
 * Sets a skill's facing when its control changes direction, refusing the command when power is
 * short unless that check is turned off. When the drag state is InnerButtonDown and the skill must
 * keep finding targets, or the command is AI-driven, it aims at a found target or else the move
 * angle; in every other case the command's stick angle is used. The chosen angle fills the skill's
 * direction fields and fire direction before mHandler runs. Make builds it and ManualMode swaps
 * the attack range for a fixed search range.
 */
using System;

namespace DRALEBEX
{
    public class KCommonChangeDir : IKCommonAction
    {
        bool mLockTarget;
        /// <summary>
        /// 是否需要判断能量值
        /// </summary>
        bool mNeedPowerCheck;

        private bool mManualMode;
        /// <summary>
        /// Used in place of MaxAttackRange only once ManualMode has set mManualMode.
        /// </summary>
        private LFixed mSearchRange = LFixed.zero;

        KCommonChangeDir(bool lockTarget, bool needPowerCheck = true)
        {
            mNeedPowerCheck = needPowerCheck;
            mLockTarget = lockTarget;
        }
        public Action<KBaseSkillAction, CmdSkillCtrl> mHandler { get; set; }

        public Action<KBaseSkillAction, CmdSkillCtrl> mLackofPower { get; set; }

        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd)
        {
            KSkillInfo info = action.mSkillInfo;
            // On short power the skill is force-stopped and mLackofPower runs before returning
            // false, so no direction is written.
            if (mNeedPowerCheck) {
                if (!action.PowerReady()) {
                    info.ForceStopSkill();
                    if (mLackofPower != null)
                        mLackofPower(action, cmd);
                    return false;
                }
            }
            KSkillInfo findInfo = info;

            KernalEntity curEntity = info.CasterEntity;
            KAnimAngleInfo kAngleInfo = curEntity.KMove.AngleInfo;
            short angle = 0;
            // Cleared first so every branch without a found target leaves -1.
            info.CurrentTargetID = -1;
            if (cmd.DragState == KBaseButtonSlide.InnerButtonDown) {
                //需要持续寻找目标
                if (findInfo.NeedAwaysFindTarget || cmd.IsAICtrl) {
                    KLockTargetLogic f = curEntity.Model.LockTargetInfo.TargetLogic;
                    //找目标
                    LFixed range = info.MaxAttackRange;
                    if (mManualMode) {
                        range = mSearchRange;
                    }
                    bool useVision = this.IsUseVisionRange(action);

                    int targetType = SkillUtil.GetSkillTargetType(info.Record, curEntity.Model.LockTargetInfo.AssistAimType);
                    KTargetResult result = f.Find(curEntity, range, useVision, targetType);
                    if (result.targetID >= 0) {

                        angle = result.angle;
                        info.CurrentTargetID = result.targetID;

                    }
                    else {
                        // With no target the fire angle copies the move angle, and angle is read
                        // back from FireAngle.
                        kAngleInfo.SetFireAngle(kAngleInfo.MoveAngle);

                        angle = (short)kAngleInfo.FireAngle;
                        info.CurrentTargetID = -1;

                    }
                }
                //绘制型技能，优先使用摇杆的方向
                else {
                    info.CurrentTargetID = -1;
                    // The stick direction wins; the move component's fire angle is set as well as
                    // the skill's.
                    kAngleInfo.SetFireAngle(cmd.Angle);
                    angle = cmd.Angle;
                }

            }
            else {

                info.CurrentTargetID = -1;
                kAngleInfo.SetFireAngle(cmd.Angle);
                angle = cmd.Angle;


            }
            Rot rot = new Rot(angle);
            Vec3 forward = rot * Vec3.forward;
            findInfo.TargetX = forward.x;
            findInfo.TargetZ = forward.z;
            findInfo.CircleRatio = cmd.RatioF;
            findInfo.SkillRot = rot;
            info.SetFireDir(angle);
            if (mHandler != null)
                mHandler(action, cmd);
            return true;
        }

        public static KCommonChangeDir Make(bool autoLock = true, bool needPowerCheck = true)
        {
            return new KCommonChangeDir(autoLock, needPowerCheck);
        }

        /// <summary>
        /// Returns this so it chains onto Make, e.g. Make().ManualMode(range).
        /// </summary>
        public KCommonChangeDir ManualMode(LFixed searchRange) {
            mSearchRange = searchRange;
            mManualMode = true;
            return this;
        }
    }
}
