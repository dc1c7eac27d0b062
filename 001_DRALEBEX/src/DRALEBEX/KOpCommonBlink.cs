// ======================================================================
//   [公共技能原子] 闪烁原子
// ======================================================================
//   * 父类:     KOp
//          - 自定义:
// ---------------------------------------------------------
//
// 输入参数:
//  - 闪烁目标
//  - 目标位置
//
// 创建时间: 2017/7/23
// ---------------------------------------------------------

namespace DRALEBEX
{
    /// <summary>
    /// Teleports a target entity to a point taken from the preceding action, snapping the point's
    /// height to the scene heightmap, then syncs the display and collision shape and fires event 1.
    /// The start position is saved before the move, so later actions can read it as id 1 and the
    /// destination as id 2.
    /// </summary>
    public class KOpCommonBlink : KInstantAction
    {
        public CommonBlinkActionInfo Model;

        // 闪烁目标
        KernalEntity mTarget = null;
        // 闪烁目标点
        Vec3 mTargetPoint;
        // 闪烁起点
        Vec3 mStartPoint;

        public KOpCommonBlink()
        {
            Model = new CommonBlinkActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonBlink>(E_KActionType.KOpCommonBlink, "闪烁原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CommonBlinkActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            this.SetParamValue(parent, Model.Target, out mTarget);
            SetParamValue_Vec3(parent, Model.TargetPoint, out mTargetPoint);

            KernalEntity AvatarEntity = mTarget;
            mStartPoint = AvatarEntity.Transform.position;


            // The terrain height at x and z replaces any height the input point had, so the entity
            // lands on the ground.
            mTargetPoint.y = KCache.Scene.mMapHypsogramInfo.GetHeight(mTargetPoint.x, mTargetPoint.z);

            AvatarEntity.Transform.position = mTargetPoint;
            AvatarEntity.KDisplay.SyncPosAndRot();

            // The hit circle is moved and its points are recalculated before GetOutOfBarrier, so
            // the barrier check uses the new position rather than the old one.
            if (mTarget.KMove != null && mTarget.KMove.mHitCircleInfo != null)
            {
                mTarget.KMove.mHitCircleInfo.mLogicTransform.position = mTargetPoint;
                mTarget.KMove.mHitCircleInfo.CalculatePoints();
                mTarget.KMove.GetOutOfBarrier();
            }

            EventTiming(1);
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam ret = new CommonActionParam();

            switch (id)
            {
                // Any other id returns an empty param.
                case 1: ret = mStartPoint; break;
                case 2: ret = mTargetPoint; break;
            }

            return ret;
        }
    }
}
