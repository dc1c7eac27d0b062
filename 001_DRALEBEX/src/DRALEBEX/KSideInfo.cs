/*
 * Pooled line segment from a to b with an optional owner object, produced by rectangle side
 * queries. Get marks an instance as taken, and Release zeroes it and returns it to the pool only
 * once. ReflectAngle mirrors a movement direction across the segment's direction.
 */
namespace DRALEBEX {
    /// <summary>
    /// 边
    /// </summary>
    public class KSideInfo
    {
        public Vec3 a;
        public Vec3 b;
        public object parent;

        private bool mInPool;

        public KSideInfo()
        {

        }

        public static KSideInfo Get()
        {
            KSideInfo side = KernalCache.Instance.KSideInfoPool.Get();
            side.mInPool = false;
            return side;
        }

        /// <summary>
        /// 反射角度
        /// p1 => p2，是入射位置移动的方向，p1p2
        /// </summary>
        /// <param name="p2"></param>
        /// <returns></returns>
        public short ReflectAngle(Vec3 p1, Vec3 p2)
        {
            Vec3 vs = this.b - this.a;
            Vec3 vp = p2 - p1;

            short sa = (short)Tr.Angle(vs.x, vs.z);
            short pa = (short)Tr.Angle(vp.x, vp.z);
            short dela = (short)(pa - sa);
            short new_pa = (short)(sa - dela);
            new_pa = new_pa.ClampAngle();
            return new_pa;
        }

        public KSideInfo Clone()
        {
            KSideInfo s = KSideInfo.Get();
            s.a = this.a;
            s.b = this.b;
            s.parent = this.parent;
            return s;
        }

        public void Release()
        {
            if (!this.mInPool)
            {
                this.mInPool = true;
                this.a.x.L = this.a.y.L = this.a.z.L = 0;
                this.b.x.L = this.b.y.L = this.b.z.L = 0;
                this.parent = null;
                KernalCache.Instance.KSideInfoPool.Put(this);
            }
        }
    }
}
