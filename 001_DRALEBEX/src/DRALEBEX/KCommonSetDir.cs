/*
 * Sets a drag-aimed skill's direction straight from the command's stick angle, marks the skill as
 * dragging and as having its direction set, and clears the target. When the caster is rendered it
 * also turns the caster's firing pose to that angle on the current idle animation, and by default
 * plays the default up animation. It always returns true.
 */
namespace DRALEBEX
{
    public class KCommonSetDir : IKCommonAction
    {
        private bool mNeedChangeIDLE;
        public KCommonSetDir(bool needChangeIDLE = true)
        {
            mNeedChangeIDLE = needChangeIDLE;
        }
        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd)
        {
            KSkillInfo info = action.mSkillInfo;
            info.mIsDrag = true;
            KSkillInfo findInfo = action.mSkillInfo;
            LFixed range = info.MaxAttackRange;
            KernalEntity curEntity = info.CasterEntity;
            TBL.X_Skill.Data.Values record = info.Record;
            short angle = cmd.Angle;
            Rot rot = new Rot(angle);
            Vec3 forward = rot * Vec3.forward;
            findInfo.TargetX = forward.x;
            findInfo.TargetZ = forward.z;
            findInfo.CircleRatio = cmd.RatioF;
            findInfo.SkillRot = rot;
            info.SetFireDir(angle);
            info.CurrentTargetID = -1;

            // The pose is updated only when the model and its state info exist and rendering is
            // enabled; the flags below are set either way.
            if (curEntity.Model != null && curEntity.Model.EntityStateInfo != null && curEntity.Model.EntityStateInfo.RendererEnabled) {
                curEntity.KAnim.AngleInfo.SetFiringAction<string>(angle, curEntity.KAnim.CUR_IDLE, LFixed._01);
            }
            if (mNeedChangeIDLE) {
                curEntity.KAnim.Decision.PlayDefaultUp();
            }
            info.mSettingDir = true;
            return true;
        }

        public static KCommonSetDir Make(bool needChangeIDLE = true)
        {
            return new KCommonSetDir(needChangeIDLE);
        }
    }
}
