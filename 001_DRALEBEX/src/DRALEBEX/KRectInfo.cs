/*
 * Pooled four-corner collision shape on the x-z plane, used as a box, a trapezoid or any
 * quadrangle. World corners a, b, c, d are derived from local data and the trigger's logic
 * transform by one of several Calculate methods. Most of them end with SetUpBound to refresh
 * boundArea; CalculatePoints_Collider and CalculatePoints_NoCollider called on their own do not.
 * Nearest-corner and nearest-side queries return pooled KSideInfo objects that the caller must
 * Release. Instances come from Get and go back through Release, which clears the AABB flag and
 * marks the cached box data dirty.
 */
namespace DRALEBEX {
    /// <summary>
    /// 矩形
    /// </summary>
    public sealed class KRectInfo : KTrigger, IPolygenKernal
    {
        #region 变量
        /// <summary>
        /// When true, bounds and circle hits assume a holds min x and min z, b holds max x and c
        /// holds max z, and they skip the four-corner scans.
        /// </summary>
        bool mIsAABB = false;
        public void SetIsAABB(bool val)
        {
            mIsAABB = val;
        }
        public bool IsAABB { get { return mIsAABB; } }

        /// <summary>
        /// Local corners used by the no-collider and trapezoid paths; the collider path builds its
        /// corners from Data instead.
        /// </summary>
        public Vec3 localA;
        public Vec3 localB;
        public Vec3 localC;
        public Vec3 localD;

        /// <summary>
        /// A non-null value sends CalculatePoints down the collider path.
        /// </summary>
        public BoxColliderData Data;
        public Vec3 a;
        public Vec3 b;
        public Vec3 c;
        public Vec3 d;

        public int grassId;
        #endregion

        /// <summary>
        /// Center and size are copied once, while mDirty is set. Later changes to Data or to the
        /// map collider info are not seen until Release marks the rectangle dirty again.
        /// </summary>
        private Vec3 mCenter;
        private Vec3 mSize;

        /// <summary>
        /// Guards Release so an instance is put back in the pool only once.
        /// </summary>
        private bool mInPool;
        private bool mDirty = true;

        public KRectInfo()
        {

        }

        /// <summary>
        /// Pushes the quad outward by r along the ab and bc directions, using the same two
        /// directions for all four corners. Example with a(0,0) b(2,0) c(2,1) d(0,1) and r=1:
        /// s1=(1,0) and s2=(0,1), giving A(-1,-1) B(3,-1) C(3,2) D(-1,2).
        /// </summary>
        public void Enlarge(out Vec3 A, out Vec3 B, out Vec3 C, out Vec3 D, LFixed r)
        {
            Vec3 s1 = (b - a).normalized * r;
            Vec3 s2 = (c - b).normalized * r;
            A = a - s2 - s1;
            B = b + s1 - s2;
            C = c + s1 + s2;
            D = d - s1 + s2;
        }

        /// <summary>
        /// Marks the pooled instance as taken; all other fields keep whatever the last Release left
        /// in them.
        /// </summary>
        public static KRectInfo Get()
        {
            KRectInfo d = KernalCache.Instance.KRectInfoPool.Get();
            d.mInPool = false;
            return d;
        }

        /// <summary>
        /// 获取相对最近边
        /// </summary>
        /// <param name="hitPoint"></param>
        /// <returns></returns>
        public int GetNearestPointIndex(Vec3 hitPoint)
        {
            int idx = 0;
            LFixed s = (this.a - hitPoint).fastSqrMagnitude;
            LFixed b = (this.b - hitPoint).fastSqrMagnitude;
            if (b < s)
            {
                idx = 1;
                s = b;
            }
            b = (this.c - hitPoint).fastSqrMagnitude;
            if (b < s)
            {
                idx = 2;
                s = b;
            }
            b = (this.d - hitPoint).fastSqrMagnitude;
            if (b < s)
            {
                idx = 3;
                s = b;
            }
            return idx;
        }

        /// <summary>
        /// Uses the same strict comparison as GetNearestPointIndex but returns the corner itself.
        /// </summary>
        public Vec3 GetNearestPoint(Vec3 hitPoint)
        {
            LFixed s = (this.a - hitPoint).fastSqrMagnitude;
            Vec3 p = this.a;
            LFixed b = (this.b - hitPoint).fastSqrMagnitude;
            if (b < s)
            {
                p = this.b;
                s = b;
            }
            b = (this.c - hitPoint).fastSqrMagnitude;
            if (b < s)
            {
                p = this.c;
                s = b;
            }
            b = (this.d - hitPoint).fastSqrMagnitude;
            if (b < s)
            {
                p = this.d;
                s = b;
            }

            return p;
        }

        /// <summary>
        /// 获取离碰撞点最近的一条边
        /// </summary>
        /// <param name="hitPoint"></param>
        /// <returns></returns>
        public KSideInfo GetNearestSide(Vec3 hitPoint)
        {
            KSideInfo s = KSideInfo.Get();
            s.a = this.a;
            s.b = this.b;
            LFixed s1 = MyPhys.DisPointToLine(a, b, hitPoint);
            LFixed s2 = MyPhys.DisPointToLine(b, c, hitPoint);

            if (s2 < s1)
            {
                s1 = s2;
                s.a = this.b;
                s.b = this.c;
            }

            s2 = MyPhys.DisPointToLine(c, d, hitPoint);
            if (s2 < s1)
            {
                s1 = s2;
                s.a = this.c;
                s.b = this.d;
            }

            s2 = MyPhys.DisPointToLine(a, d, hitPoint);
            if (s2 < s1)
            {
                s1 = s2;
                s.a = this.d;
                s.b = this.a;
            }
            s.parent = this;
            return s;
        }

        /// <summary>
        /// 获取离碰撞点最近的一条长边
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public KSideInfo GetNearestLongSide(Vec3 p)
        {
            KSideInfo sideInfo = KSideInfo.Get();
            LFixed ab = (this.a - this.b).fastSqrMagnitude;
            LFixed cd = (this.b - this.c).fastSqrMagnitude;
            if (ab > cd)
            {
                LFixed pa = MyPhys.PointToSegDist2(this.a, this.b, p);
                LFixed pc = MyPhys.PointToSegDist2(this.c, this.d, p);
                if (pa < pc)
                {
                    sideInfo.a = this.a;
                    sideInfo.b = this.b;
                }
                else
                {
                    sideInfo.a = this.c;
                    sideInfo.b = this.d;
                }
            }
            else
            {
                LFixed pb = MyPhys.PointToSegDist2(this.b, this.c, p);
                LFixed pd = MyPhys.PointToSegDist2(this.a, this.d, p);
                if (pb < pd)
                {
                    sideInfo.a = this.b;
                    sideInfo.b = this.c;
                }
                else
                {
                    sideInfo.a = this.a;
                    sideInfo.b = this.d;
                }
            }
            sideInfo.parent = this;
            return sideInfo;
        }

        /// <summary>
        /// 获取一条长边
        /// </summary>
        /// <returns></returns>
        public KSideInfo GetLongSide()
        {
            KSideInfo sideInfo = KSideInfo.Get();

            Vec3 ab = this.b - this.a;
            Vec3 da = this.a - this.d;
            LFixed d1 = ab.x * ab.x + ab.z * ab.z;
            LFixed d2 = da.x * da.x + da.z * da.z;

            if (d1 > d2)
            {
                sideInfo.a = this.a;
                sideInfo.b = this.b;
            }
            else
            {
                sideInfo.a = this.d;
                sideInfo.b = this.a;
            }

            sideInfo.parent = this;
            return sideInfo;
        }

        /// <summary>
        /// The nearest side is taken from the pool only for the angle computation and released
        /// straight after.
        /// </summary>
        public override short ReflectAngle(Vec3 origin, Vec3 hitPoint)
        {
            KSideInfo nearestSide = GetNearestSide(hitPoint);
            short angle = nearestSide.ReflectAngle(origin, hitPoint);
            nearestSide.Release();

            return angle;
        }

        public override string DebugInfo()
        {
            return "RectInfo a:" + this.a.DebugInfo() + " b:" + this.b.DebugInfo() + " c:" + this.c.DebugInfo()
                + " d:" + this.d.DebugInfo();
        }

        /// <summary>
        /// Sets only the local corners; world corners need a transform and a Calculate call
        /// afterwards. Example: short side 2, long side 4, height 3, offset 1 gives A(-1,1) B(1,1)
        /// C(2,4) D(-2,4) in x,z.
        /// </summary>
        public static KRectInfo MakeTrapzoid(LFixed shortSide, LFixed longSide, LFixed height, LFixed offset)
        {
            KRectInfo rectInfo = KRectInfo.Get();
            LFixed halfS = shortSide / 2;
            LFixed halfL = longSide / 2;

            rectInfo.localA = new Vec3(-halfS, LFixed.zero, offset);
            rectInfo.localB = new Vec3(halfS, LFixed.zero, offset);
            rectInfo.localC = new Vec3(halfL, LFixed.zero, offset + height);
            rectInfo.localD = new Vec3(-halfL, LFixed.zero, offset + height);

            return rectInfo;
        }

        /// <summary>
        /// Returns without changing anything when no transform is attached; uses the rotation
        /// property directly, while the CalculatePoints paths call GetRot.
        /// </summary>
        public void CalcuateTrapzoidPoints()
        {
            if (mLogicTransform == null)
                return;

            Vec3 p = mLogicTransform.position;
            Rot r = mLogicTransform.rotation;

            a = (r * this.localA) + p;
            b = (r * this.localB) + p;
            c = (r * this.localC) + p;
            d = (r * this.localD) + p;
            SetUpBound();
        }

        /// <summary>
        /// 设置梯形
        /// </summary>
        /// <param name="shortSide"></param>
        /// <param name="height"></param>
        /// <param name="offset">偏移量</param>
        public void SetTrapzoid(LFixed shortSide, Vec3 offset, int angle, int height)
        {
            if (mLogicTransform == null)
                return;

            int halfA = angle / 2;

            LFixed maxOffsetX = (Tr.Sin(halfA) / Tr.Cos(halfA)).Abs;
            Vec3 pos = mLogicTransform.position;
            Rot r = mLogicTransform.rotation;
            LFixed halfS = shortSide / 2;
            LFixed longLineX = height * maxOffsetX;

            this.localA = new Vec3(-halfS, LFixed.zero, LFixed.zero);
            this.localB = new Vec3(halfS, LFixed.zero, LFixed.zero);
            // longLineX keeps its fractional part when the Vec3 is built.
            this.localC = new Vec3(longLineX, LFixed.zero, height);
            this.localD = new Vec3(-longLineX, LFixed.zero, height);

            a = (r * (this.localA + offset)) + pos;
            b = (r * (this.localB + offset)) + pos;
            c = (r * (this.localC + offset)) + pos;
            d = (r * (this.localD + offset)) + pos;
            SetUpBound();
        }

        #region interface implement
        public int SidesCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// The index wraps with i % 4, so 4 reads a. C# keeps the sign of the remainder, so a
        /// negative index reads d through the default case but writes nothing, because no setter
        /// case matches.
        /// </summary>
        public Vec3 this[int i]
        {
            get
            {
                switch (i % 4)
                {
                    case 0:
                        return this.a;
                    case 1:
                        return this.b;
                    case 2:
                        return this.c;
                    default:
                        return this.d;
                }
            }
            set
            {
                switch ((i % 4))
                {
                    case 0:
                        this.a = value;
                        break;
                    case 1:
                        this.b = value;
                        break;
                    case 2:
                        this.c = value;
                        break;
                    case 3:
                        this.d = value;
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// 计算点
        /// </summary>
        public void CalculatePoints()
        {
            if (Data != null)
                CalculatePoints_Collider();
            else
                CalculatePoints_NoCollider();

            SetUpBound();
        }

        /// <summary>
        /// a is the local min corner and d is a shifted by size.z, both rotated and translated; c
        /// and b are a and d mirrored through the world center. Size is scaled by localScale in x
        /// and z only. Example with no rotation, position 0, center (0,0) and size (2,4): a(-1,-2)
        /// b(1,-2) c(1,2) d(-1,2).
        /// </summary>
        public void CalculatePoints_Collider()
        {
            if (mDirty)
            {
                mDirty = false;
                mCenter = Data.center;
                mSize = Data.size;
            }
            Vec3 localPos = mCenter;
            Vec3 localSize = mSize;
            Vec3 pos = mLogicTransform.position;
            Rot r = mLogicTransform.GetRot();
            Vec3 s = mLogicTransform.localScale;
            localSize.x *= s.x;
            localSize.z *= s.z;

            Vec3 p2 = localPos - localSize * LFixed.half;
            Vec3 p3 = p2;
            p3.z = p2.z + localSize.z;

            Vec3 localCenter = r * localPos;
            Vec3 center = localCenter + pos;

            p2 = r * p2 + pos;
            p3 = r * p3 + pos;

            this.a.x = p2.x;
            this.a.z = p2.z;

            this.d.x = p3.x;
            this.d.z = p3.z;

            Vec3 s1 = center + (center - this.a);
            this.c.x = s1.x;
            this.c.z = s1.z;

            s1 = center + (center - this.d);
            this.b.x = s1.x;
            this.b.z = s1.z;
        }

        /// <summary>
        /// Does not call SetUpBound; callers going through CalculatePoints get that step.
        /// </summary>
        public void CalculatePoints_NoCollider()
        {
            Vec3 pos = mLogicTransform.position;
            Rot r = mLogicTransform.GetRot();

            this.a = (r * this.localA) + pos;
            this.b = (r * this.localB) + pos;
            this.c = (r * this.localC) + pos;
            this.d = (r * this.localD) + pos;
        }

        /// <summary>
        /// If Data is set, CalculatePoints takes the collider path and these copied local corners
        /// are not used.
        /// </summary>
        public void CalculatePoints_Quadrangle(Quadrangle q)
        {
            localA = q.localA;
            localB = q.localB;
            localC = q.localC;
            localD = q.localD;
            CalculatePoints();
        }

        /// <summary>
        /// 完整计算出碰撞块坐标，包括位置旋转，
        /// </summary>
        public void CalculateCompletely()
        {
            Vec3 pos = mLogicTransform.position;
            Rot r = mLogicTransform.GetRot();

            this.a = pos + r * a;
            this.b = pos + r * b;
            this.c = pos + r * c;
            this.d = pos + r * d;

            SetUpBound();
        }

        /// <summary>
        /// Builds the same box as the collider path, but from map collider info, or from a default
        /// unit box at the origin when none is given. It uses the rotation property and ends with
        /// SetUpBound. The data is read only on the first call after Get or Release.
        /// </summary>
        public void CalculatePointsStatic(MapColliderInfo data = null)
        {
            if (mDirty)
            {
                mDirty = false;
                if (data != null)
                {
                     mCenter = data.Center;
                     mSize = data.Size;
                }
                else //use defalult
                {
                    mCenter = Vec3.zero;
                    mSize = Vec3.one;
                }
            }
            Vec3 localPos = mCenter;
            Vec3 localSize = mSize;
            Vec3 pos = mLogicTransform.position;
            Rot r =  mLogicTransform.rotation;
            Vec3 s = mLogicTransform.localScale;
            localSize.x *= s.x;
            localSize.z *= s.z;

            Vec3 p2 = localPos - localSize * LFixed.half;
            Vec3 p3 = p2;
            p3.z = p2.z + localSize.z;

            Vec3 localCenter = r * localPos;
            Vec3 center = localCenter + pos;

            p2 = r * p2 + pos;
            p3 = r * p3 + pos;

            this.a.x = p2.x;
            this.a.z = p2.z;

            this.d.x = p3.x;
            this.d.z = p3.z;

            Vec3 s1 = center + (center - this.a);
            this.c.x = s1.x;
            this.c.z = s1.z;

            s1 = center + (center - this.d);
            this.b.x = s1.x;
            this.b.z = s1.z;
            SetUpBound();
        }

        /// <summary>
        /// The AABB branch reads bounds straight from a, b and c. The general branch scans all four
        /// corners and also zeroes the y of every corner, which the AABB branch leaves alone.
        /// </summary>
        public void SetUpBound()
        {
            if (mIsAABB)
            {
                boundArea.xMin.L = a.x.L;
                boundArea.xMax.L = b.x.L;
                boundArea.zMin.L = a.z.L;
                boundArea.zMax.L = c.z.L;
            }
            else
            {
                boundArea.xMin.L = this.a.x.L;
                if (this.b.x.L < boundArea.xMin.L) boundArea.xMin.L = this.b.x.L;
                if (this.c.x.L < boundArea.xMin.L) boundArea.xMin.L = this.c.x.L;
                if (this.d.x.L < boundArea.xMin.L) boundArea.xMin.L = this.d.x.L;
                boundArea.xMax.L = this.a.x.L;
                if (this.b.x.L > boundArea.xMax.L) boundArea.xMax.L = this.b.x.L;
                if (this.c.x.L > boundArea.xMax.L) boundArea.xMax.L = this.c.x.L;
                if (this.d.x.L > boundArea.xMax.L) boundArea.xMax.L = this.d.x.L;

                boundArea.zMin.L = this.a.z.L;
                if (this.b.z.L < boundArea.zMin.L) boundArea.zMin.L = this.b.z.L;
                if (this.c.z.L < boundArea.zMin.L) boundArea.zMin.L = this.c.z.L;
                if (this.d.z.L < boundArea.zMin.L) boundArea.zMin.L = this.d.z.L;
                boundArea.zMax.L = this.a.z.L;
                if (this.b.z.L > boundArea.zMax.L) boundArea.zMax.L = this.b.z.L;
                if (this.c.z.L > boundArea.zMax.L) boundArea.zMax.L = this.c.z.L;
                if (this.d.z.L > boundArea.zMax.L) boundArea.zMax.L = this.d.z.L;
                a.y.L = b.y.L = c.y.L = d.y.L = 0;
            }
        }

        public bool Hit(KRectInfo ri)
        {
            return MyPhys.Hit(this, ri);
        }

        /// <summary>
        /// AABB rectangles use the faster axis-aligned circle test built from corner coordinates.
        /// </summary>
        public bool Hit(KCircleInfo ci)
        {
            if (this.mIsAABB)
            {
                return MyPhys.AABB_Hit_Circle(this.a.x, this.b.x, this.a.z, this.c.z, ci.center.x, ci.center.z, ci.radius);
            }
            else
            {
                return MyPhys.Hit(this, ci);
            }
        }

        #region ReleaseTrigger
        /// <summary>
        /// Base Release resets the trigger fields first. Corners, local corners and Data are kept;
        /// grassId is cleared after the instance is already back in the pool.
        /// </summary>
        public override void Release()
        {
            if (!this.mInPool)
            {
                base.Release();

                this.mInPool = true;
                this.mIsAABB = false;
                this.mDirty = true;
                KernalCache.Instance.KRectInfoPool.Put(this);
                grassId = 0;//特殊处理
            }

        }

        /// <summary>
        /// Indices outside 0 to 3 return a; unlike the indexer, there is no wrap.
        /// </summary>
        public Vec3 PointAt(int i)
        {
            switch (i)
            {
                case 0:
                    return this.a;
                case 1:
                    return this.b;
                case 2:
                    return this.c;
                case 3:
                    return this.d;
            }

            return this.a;
        }

        /// <summary>
        /// Copies the raw fixed-point values; an index outside 0 to 3 leaves ptOut unchanged.
        /// </summary>
        public void PointAt(int i, ref Vec3 ptOut)
        {
            switch (i)
            {
                case 0:
                    ptOut.x.L = this.a.x.L;
                    ptOut.y.L = this.a.y.L;
                    ptOut.z.L = this.a.z.L;
                    break;

                case 1:
                    ptOut.x.L = this.b.x.L;
                    ptOut.y.L = this.b.y.L;
                    ptOut.z.L = this.b.z.L;
                    break;

                case 2:
                    ptOut.x.L = this.c.x.L;
                    ptOut.y.L = this.c.y.L;
                    ptOut.z.L = this.c.z.L;
                    break;

                case 3:
                    ptOut.x.L = this.d.x.L;
                    ptOut.y.L = this.d.y.L;
                    ptOut.z.L = this.d.z.L;
                    break;
            }
        }

        /// <summary>
        /// 获取边的方向向量
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public Vec3 SideVector(int i)
        {
            switch (i)
            {
                case 0:
                    return this.b - this.a;
                case 1:
                    return this.c - this.b;
                case 2:
                    return this.d - this.c;
                case 3:
                    return this.a - this.d;
            }

            return this.b - this.a;
        }

        /// <summary>
        /// 获取一边
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public KSideInfo SideAt(int i)
        {
            KSideInfo s = KernalCache.Instance.KSideInfoPool.Get();

            switch (i)
            {
                case 0:
                    s.a = this.a;
                    s.b = this.b;
                    break;

                case 1:
                    s.a = this.b;
                    s.b = this.c;
                    break;

                case 2:
                    s.a = this.c;
                    s.b = this.d;
                    break;

                case 3:
                    s.a = this.d;
                    s.b = this.a;
                    break;
            }
            s.parent = this;
            return s;

        }
        #endregion

        /// <summary>
        /// 快速校验
        /// </summary>
        /// <returns></returns>
        public override long CalculateMD5()
        {
            return this.a.CalculateMD5() + this.b.CalculateMD5() + this.c.CalculateMD5() + this.d.CalculateMD5();
        }
    }
}
