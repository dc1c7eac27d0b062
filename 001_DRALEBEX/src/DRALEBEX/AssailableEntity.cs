/*
 * Detects circle overlaps on the horizontal x-z plane between a checking bullet and a list of
 * targets. Each target is given by its bullet effect's transform position plus a radius.
 * AssailableEntityChecker.Tick reads each target through IEntityHitPos.GetPosInfo; on the first
 * overlap it fires its own one-shot Trigger callback, then the target's one-shot OnAttacked
 * callback, and stops. AssailableEntityInfoList lets a plain list of AssailableEntity serve as the
 * IEntityHitPosList that Tick walks. Both one-shot flags stay set until Reset clears them, so an
 * instance must be Reset before it is reused.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class AssailableEntity : IAssailable, IEntityHitPos
    {
        public KOpCommonBullet mTarget;
        public LFixed radius;
        public System.Action mCallback;

        public bool isAttacked;
        public void OnAttacked()
        {
            if (isAttacked)
                return;
            isAttacked = true;
            if (mCallback != null) mCallback();
        }

        public void Reset()
        {
            radius = LFixed.zero;
            mCallback = null;
            isAttacked = false;
        }

        /// <summary>
        /// When mTarget is null, pos and r are left untouched, so in Tick they keep the values from
        /// the previous target. Only the raw L of radius is copied into r.
        /// </summary>
        public void GetPosInfo(ref Vec3 pos, ref LFixed r)
        {
            if (mTarget != null)
            {
                pos = mTarget.mBulletEffect.Transform.position;
                r.L = this.radius.L;
            }
        }
    }

    public class AssailableEntityInfoList : System.Collections.Generic.List<AssailableEntity>, IEntityHitPosList
    {
        public IEntityHitPos At(int i)
        {
            return this[i];
        }

        int IEntityHitPosList.Count
        {
            get { return Count; }
        }
    }
    public class AssailableEntityChecker
    {
        public KOpCommonBullet mChecker;
        public LFixed radius;

        public Vec3 mCheckerVec;

        public bool isTriggered;
        public System.Action mCallback;

        public void Tick(IEntityHitPosList L, Vec3 velocity)
        {
            Vec3 a = mChecker.mBulletEffect.Transform.position;
            Vec3 b = Vec3.zero;
            LFixed b_r = LFixed.zero;

            for (int i = 0, c = L.Count; i < c; i++)
			{
                IEntityHitPos hitPos = L.At(i);
                hitPos.GetPosInfo(ref b, ref b_r);

                LFixed dx = a.x - b.x;
                LFixed dz = a.z - b.z;

                // Squared distance is compared with the squared radius sum, which avoids a square
                // root: radii 1 and 2 with dx 2 and dz 2 give 8 <= 9, so the circles overlap.
                LFixed r = (radius + b_r).pow_2;
                if (dx.pow_2 + dz.pow_2 <= r)
                {
                    Trigger();
                    hitPos.OnAttacked();
                    return;
                }
			}
        }

        public void Trigger()
        {
            if (isTriggered)
                return;
            isTriggered = true;
            if (mCallback != null) mCallback();
        }

        public void Reset()
        {
            mChecker = null;
            mCallback = null;
            isTriggered = false;
        }
    }
}
