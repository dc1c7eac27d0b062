/*
 * Aims a skill at a target found by the caster's lock-target logic, falling back to the caster's
 * move direction when none is found. It always returns true, after writing the aim vector,
 * rotation, stick ratio, fire direction and current target ID into the skill info.
 */
namespace DRALEBEX
{
    public class KCommonCalDir : IKCommonAction
    {
        public KCommonCalDir()
        {
            
        }
        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd)
        {
            KSkillInfo info = action.mSkillInfo;
            // findInfo and info are the same skill info object.
            KSkillInfo findInfo = action.mSkillInfo;
            LFixed range = info.MaxAttackRange;
            KernalEntity curEntity = info.CasterEntity;
            //找目标
            KLockTargetLogic f = curEntity.Model.LockTargetInfo.TargetLogic;

            bool useVision = this.IsUseVisionRange(action);

            int targetType = SkillUtil.GetSkillTargetType(info.Record, curEntity.Model.LockTargetInfo.AssistAimType);

            KTargetResult result = f.Find(curEntity, range, useVision, targetType);
            
            // A negative targetID means no target was found, so -1 is stored as the current
            // target.
            if (result.targetID >= 0)
            {
                // The target angle becomes a unit forward vector whose x and z are the aim
                // direction.
                Rot rot = new Rot(result.angle);
                Vec3 forward = rot * Vec3.forward;
                findInfo.TargetX = forward.x;
                findInfo.TargetZ = forward.z;
                findInfo.CircleRatio = cmd.RatioF;
                findInfo.SkillRot = rot;
                info.SetFireDir(result.angle);
                info.CurrentTargetID = result.targetID;
            }
            else
            {
                KMoveComponent m = curEntity.KMove;

                Rot rot = new Rot(m.AngleInfo.MoveAngle);
                Vec3 forward = rot * Vec3.forward;
                findInfo.TargetX = forward.x;
                findInfo.TargetZ = forward.z;
                findInfo.CircleRatio = cmd.RatioF;
                findInfo.SkillRot = rot;
                info.SetFireDir((short)rot.Angle);
                info.CurrentTargetID = -1;
            }
            return true;
        }

        public static KCommonCalDir Make()
        {
            return new KCommonCalDir();
        }
    }
}
