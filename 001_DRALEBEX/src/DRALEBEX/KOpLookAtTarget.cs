/*
 * Instantly computes the ground-plane direction and angle from entity A to entity B and can turn A
 * to face B. It then raises event 1, with the angle and the direction available as params.
 */
using System;
using TBL;
namespace DRALEBEX
{
public class KOpLookAtTarget : KInstantAction
{
    Vec3 mPosA;
    Vec3 mPosB;
    Vec3 mDir;
    int mAngle;
    public LookAtTargetActionInfo Model;
    public KOpLookAtTarget()
    {
        Model = new LookAtTargetActionInfo();
        this.SetEditorInfo(this.Model);
    }
    public static void SetUp(KActionReflector R)
    {
        R.Regist<KOpLookAtTarget>(E_KActionType.KOpLookAtTarget, "计算并设置朝向");
    }
    protected override void OnEditorInfoChange()
    {
        this.Model = this.EditorInfo as LookAtTargetActionInfo;
    }
    protected override void Start(KBaseAction parent)
    {
        base.Start(parent);
        KernalEntity entityA = null;
        KernalEntity entityB = null;


        // A defaults to the caster when ParamA is empty; B has no default.
        if (Model.ParamA.Filled())
        {
            SetParamValue(parent, Model.ParamA, out entityA);
        }
        else
        {
            entityA = SkillInfo.Entity;
        }
        if (Model.ParamB.Filled())
        {
            SetParamValue(parent, Model.ParamB, out entityB);
        }
        mPosA = entityA.Transform.position;
        mPosB = entityB.Transform.position;
        mPosB.y = LFixed.zero;
        mPosA.y = LFixed.zero;
        mDir = mPosB - mPosA;
        mDir.Normalize();
        mAngle = Vec3.CalAngle2(ref mDir);
        // Brings the angle into the range 0 to 359: -90 becomes 270 and 450 becomes 90.
        while (mAngle < 0)
        {
            mAngle += 360;
        }
        mAngle %= 360;
        // A's rotation and move angle change only with UseEntity; otherwise the values are only
        // published.
        if (Model.UseEntity)
        {
            entityA.Transform.rotation = new Rot(mAngle);
            KAnimAngleInfo aInfo = entityA.Model.AngleInfo;
            if (aInfo != null)
            {
                aInfo.SetMoveAngle(mAngle);
            }
        }
        EventTiming(1);
    }

    /// <summary>
    /// Id 2 gives the angle and id 1 the normalized direction; other ids get an empty param.
    /// </summary>
    protected override CommonActionParam GetInstantActionParam(int id)
    {
        CommonActionParam p = new CommonActionParam();
        switch (id)
        {
            case 2:
                p = mAngle;
                break;
            case 1:
                p = mDir;
                break;
        }
        return p;
    }
}
}
