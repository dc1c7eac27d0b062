/*
 * Computes a horizontal knock-away direction and a distance for a target relative to an origin
 * point. Start resolves the target and, unless it is a fly barrier, takes the flat unit vector
 * from the origin to the target. If OriginDir is set, that vector is replaced by the perpendicular
 * of OriginDir on the side where the target lies. It fires event 1 and exposes the target,
 * direction and distance as ids 1, 2 and 3.
 */
using System;
namespace DRALEBEX
{
    public class KOpCalculateBlowDir : KInstantAction
    {
        public CalculateBlowDirActionInfo Model;

        public KOpCalculateBlowDir()
        {
            Model = new CalculateBlowDirActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCalculateBlowDir>(ActionType.O_CALCULATE_BLOW_DIR, "计算击飞的方向");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CalculateBlowDirActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            SetParamValue(parent, Model.DescTarget, out mDesc);
            if (mDesc != null)
            {
                if (mDesc.EntityType == E_KernalEntityType.FLY_BARRIER)
                {
                    // Fly barriers get no result and no event.
                    return;
                }
                Vec3 originCenter;
                SetParamValue_Vec3(parent, Model.OriginCenter, out originCenter);
                Vec3 twoPos = mDesc.Transform.position;
                mResultDir = CalculateDir(twoPos, originCenter);
                if (StringExt.Filled(Model.OriginDir))
                {
                    Vec3 originDir;
                    SetParamValue_Vec3(parent, Model.OriginDir, out originDir);
                    mResultDir = ModifyDir(originDir, mResultDir);
                }
                // The distance uses the full 3D offset including height, while the direction
                // ignores y.
                mDistance = (twoPos - originCenter).fastMagnitude;



                EventTiming(1);
            }
        }
        private Vec3 CalculateDir(Vec3 entityPos, Vec3 colliderCenterPos)
        {
            // Zeroing y before normalizing keeps the direction on the ground plane.
            Vec3 dir = entityPos - colliderCenterPos;
            dir.y = LFixed.zero;
            dir.Normalize();
            return dir;
        }
        private Vec3 ModifyDir(Vec3 centerDir, Vec3 targetDir)
        {
            // Takes Right() of the origin direction, flattens it, then flips it if it points away
            // from the target. Example: if Right() gives (1,0,0) and the target direction is
            // (-0.6,0,0.8), the dot product is -0.6, so (-1,0,0) is returned. A dot product of
            // exactly zero also returns the flipped vector.
            centerDir = centerDir.Right();
            centerDir.NormalizeWithoutY();
            if (Vec3.FastDot(ref centerDir, ref targetDir) > 0)
            {
                return centerDir;
            }
            return -centerDir;
        }
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result;
            result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result.O = mDesc;
                    break;
                case 2:
                    result = mResultDir;
                    break;
                case 3:
                    result = mDistance;
                    break;
            }
            return result;
        }
        private KernalEntity mDesc;
        private Vec3 mResultDir;
        private LFixed mDistance;
        protected override void Reset()
        {
            base.Reset();
            mDesc = null;
        }
    }
}
