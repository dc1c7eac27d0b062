/*
 * For Model.During seconds, turns the caster each frame toward the entity given by
 * CurrentTargetID. The fire direction, firing angle, move angle and SkillRot are kept in step with
 * that heading.
 */
using System;
using UnityEngine;
using TBL;
namespace DRALEBEX
{
/// <summary>
/// 在一定时间内根据目标设朝向.
/// </summary>
public class KOpLockTarget : KBaseAction
{
    public LockTargetActionInfo Model;
    int mElpasedFrame;
    int mTotalFrames;
    KLogicTransform mTarget;
    public KOpLockTarget()
    {
        Model = new LockTargetActionInfo();
        this.SetEditorInfo(this.Model);
    }
    public static void SetUp(KActionReflector R)
    {
        R.Regist<KOpLockTarget>(E_KActionType.KOpLockTarget, "在一定时间内根据目标设朝向");
    }
    protected override void OnEditorInfoChange()
    {
        Model = this.EditorInfo as LockTargetActionInfo;
    }
    protected override void Start(KBaseAction parent)
    {
        base.Start(parent);
        // The duration is rounded up to whole frames: During 0.25 with a frame time of 0.1 gives 3
        // updates.
        mTotalFrames = (Model.During / GameConfig.FTime).ceil;
        mElpasedFrame = 0;
        int targetId = SkillInfo.CurrentTargetID;
        // An id of 0 or less, or an id with no entity, leaves mTarget null, and the first update
        // then finishes.
        if (targetId > 0)
        {
            KEntityManager entityMgr = KernalCache.Instance.EntitiesManager;
            KernalEntity target = entityMgr.FindEntityByID(targetId);
            if (target != null)
            {
                mTarget = target.Transform;
            }
        }
    }
    protected override KActionResult UpdateSelf()
    {
        if (mTarget == null)
        {
            return KActionResult.FINISHED;
        }
        mElpasedFrame++;
        KernalEntity entity = SkillInfo.Entity;
        Vec3 dir = mTarget.position - entity.Transform.position;
        // The vertical offset is dropped so that only the heading on the ground plane changes.
        dir.y = LFixed.zero;
        dir.Normalize();
        int angle = Vec3.CalAngle2(ref dir);
        SkillInfo.SetFireDir((short)angle);
        // The rotation is built from the stored short fire direction, so the transform and
        // SkillRot match it exactly.
        entity.Transform.rotation = new Rot(SkillInfo.mFireDir);
        KAnimAngleInfo aInfo = entity.Model.AngleInfo;
        aInfo.SetFiringAction<KOpLockTarget>(SkillInfo.mFireDir, this, LFixed._01);
        aInfo.SetMoveAngle(SkillInfo.mFireDir);
        SkillInfo.SkillRot = entity.Transform.rotation;

        // The last frame still turns the caster before the action finishes.
        if (mElpasedFrame >= mTotalFrames)
        {
            return KActionResult.FINISHED;
        }
        return KActionResult.CONTINUE;
    }
    public override CommonActionParam GetThisActionParam(KBaseAction parent, string id)
    {
        return base.GetThisActionParam(parent, id);
    }
}
}
