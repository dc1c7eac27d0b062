using DRALEBEX;
using UnityEngine;

namespace FastBuf
{
    /// <summary>
    /// Fills a cliff from a box collider in the scene.
    /// </summary>
    public static class CliffUnitDataExt
    {
        /// <summary>
        /// The corners are the box's in the xz plane, turned so that the side from b to c points
        /// most towards center, the inside of the play area.
        /// </summary>
        public static void Calculate(CliffUnitData cud, BoxCollider box, Transform center)
        {
            MapColliderInfo mci = MapColliderInfo.Make(box);
            KRectInfo krec = new KRectInfo();
            krec.mLogicTransform.position = mci.Position;
            krec.mLogicTransform.rotation = new Rot(mci.EularAngleY);
            krec.mLogicTransform.localScale = mci.LocalScale;
            krec.CalculatePointsStatic(mci);
            Vec3[] p = new Vec3[] { krec.a, krec.b, krec.c, krec.d };
            Vec3 toCenter = (Vec3)center.position - mci.Position;
            int best = 0;
            LFixed bestDot = LFixed.minValue;
            for (int i = 0; i < 4; ++i)
            {
                Vec3 side = p[(i + 2) % 4] - p[(i + 1) % 4];
                LFixed dot = Vec3.Dot(side, toCenter);
                if (dot > bestDot)
                {
                    bestDot = dot;
                    best = i;
                }
            }
            cud.a = p[best];
            cud.b = p[(best + 1) % 4];
            cud.c = p[(best + 2) % 4];
            cud.d = p[(best + 3) % 4];
            cud.inner = (cud.c - cud.b).normalized;
        }
    }
}
