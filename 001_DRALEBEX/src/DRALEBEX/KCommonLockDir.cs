/*
 * Points a skill at a found target each time it runs, after requiring enough power. Unlike
 * KCommonChangeDir it always searches, whatever the drag state or AI flag, and with no target it
 * uses the caster's move angle without setting the move component's fire angle. The result fills
 * the skill's direction, rotation, stick ratio and fire direction before mHandler runs.
 */
using System;

namespace DRALEBEX
{
    public class KCommonLockDir : IKCommonAction
    {
        private bool mManualMode;
        private LFixed mSearchRange = LFixed.zero;
        public KCommonLockDir()
        {

        }
        public Action<KBaseSkillAction, CmdSkillCtrl> mHandler { get; set; }

        public Action<KBaseSkillAction,CmdSkillCtrl> mLackofPower { get; set; }

        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd)
        {
            KSkillInfo info = action.mSkillInfo;
            // Short power force-stops the skill and calls mLackofPower, returning false before any
            // aiming.
            if (!action.PowerReady()) {
                info.ForceStopSkill();
                if (mLackofPower != null)
                    mLackofPower(action, cmd);
                return false;
            }
            KSkillInfo findInfo = info;

            KernalEntity curEntity = info.CasterEntity;
            KLockTargetLogic f = curEntity.Model.LockTargetInfo.TargetLogic;
            //找目标
            LFixed range = info.MaxAttackRange;
            // ManualMode replaces the attack range with its fixed search radius.
            if (mManualMode) {
                range = mSearchRange;
            }
            bool useVision = this.IsUseVisionRange(action);

            int targetType = SkillUtil.GetSkillTargetType(info.Record, curEntity.Model.LockTargetInfo.AssistAimType);
            KTargetResult result = f.Find(curEntity, range, useVision, targetType);
            short angle = 0;
            // Reset first so only a found target leaves a non-negative ID.
            info.CurrentTargetID = -1;
            if (result.targetID >= 0) {
                angle = result.angle;
                info.CurrentTargetID = result.targetID;
            }
            else {
                //用自己怪物角色的方向
                angle = (short)curEntity.KMove.AngleInfo.MoveAngle;
            }
            Rot rot = new Rot(angle);
            Vec3 forward = rot * Vec3.forward;
            findInfo.TargetX = forward.x;
            findInfo.TargetZ = forward.z;
            findInfo.CircleRatio = cmd.RatioF;
            findInfo.SkillRot = rot;

            info.SetFireDir(angle);

            KernalEntity et = info.CasterEntity;
            KMoveComponent m = et.KMove;
            if (mHandler != null)
                mHandler(action, cmd);

            return true;
        }

        public static KCommonLockDir Make()
        {
            return new KCommonLockDir();
        }

        /// <summary>
        /// Returns this so it chains onto Make.
        /// </summary>
        public KCommonLockDir ManualMode(LFixed searchRange) {
            mSearchRange = searchRange;
            mManualMode = true;
            return this;
        }
    }
}
