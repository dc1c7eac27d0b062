/*
 * Holds one cliff as a four-corner quad on the xz plane, loaded and saved through Decode and
 * Encode, and answers geometry queries about it. Decode reads the corners a, b, c, d and derives
 * inner as the unit direction from b toward c, which AdjustToCorrectPos then uses as the push-out
 * direction. PointAt, SideVector and SideAt all walk the corners in the order a→b→c→d→a, so for 0
 * to 3 an index means the same corner in each. The circle hit test treats a→b and b→c as the
 * quad's two axes and grows it by the radius before a point-in-quad check.
 */
using System.IO;
using DRALEBEX;

namespace DRALEBEX
{
    public class CliffUnitData : IEncodable, IPolygenKernal, ISetItem
    {
        public Vec3 a;
        public Vec3 b;
        public Vec3 c;
        public Vec3 d;
        public Vec3 inner; // 朝向游戏区域内部的那个向量。

        /// <summary>
        /// Width is the length of edge a→b and height is the length of edge b→c, both measured with
        /// fastMagnitude.
        /// </summary>
        public string SizeInfo{
            get{
                return string.Format("width:{0} height:{1}", (b-a).fastMagnitude, (c-b).fastMagnitude);
            }
        }

        /// <summary>
        /// Writes the smallest and largest x and z of the four corners into boundArea, starting
        /// each from a and widening it with b, c and d. It also sets y to zero on every corner of
        /// this object, so later reads of a to d see flat points.
        /// </summary>
        public void SetUpBounds(ref BoundAreaD boundArea){
            boundArea.xMin.L = a.x.L;
            if(b.x.L < boundArea.xMin.L){
                boundArea.xMin.L = b.x.L;
            }
            if(c.x.L < boundArea.xMin.L){
                boundArea.xMin.L = c.x.L;
            }
            if(d.x.L < boundArea.xMin.L){
                boundArea.xMin.L = d.x.L;
            }

            boundArea.xMax.L = a.x.L;
            if(b.x.L > boundArea.xMax.L){
                boundArea.xMax.L = b.x.L;
            }
            if(c.x.L > boundArea.xMax.L){
                boundArea.xMax.L = c.x.L;
            }
            if(d.x.L > boundArea.xMax.L){
                boundArea.xMax.L = d.x.L;
            }

            boundArea.zMin.L = a.z.L;
            if(b.z.L < boundArea.zMin.L){
                boundArea.zMin.L = b.z.L;
            }
            if(c.z.L < boundArea.zMin.L){
                boundArea.zMin.L = c.z.L;
            }
            if(d.z.L < boundArea.zMin.L){
                boundArea.zMin.L = d.z.L;
            }

            boundArea.zMax.L = a.z.L;
            if(b.z.L > boundArea.zMax.L){
                boundArea.zMax.L = b.z.L;
            }
            if(c.z.L > boundArea.zMax.L){
                boundArea.zMax.L = c.z.L;
            }
            if(d.z.L > boundArea.zMax.L){
                boundArea.zMax.L = d.z.L;
            }

            // 在xz平面上的二维坐标，高度不关心，置为0.
            a.y.L = b.y.L = c.y.L = d.y.L = 0;
        }

        /// <summary>
        /// Fixed at 4 to match the corner indices 0 to 3 accepted by PointAt, SideVector and
        /// SideAt.
        /// </summary>
        public int SidesCount{
            get{
                return 4;
            }
        }

        public readonly E_TagI tag = E_TagI.CLIFF;

        public int Order { get; set; }
        /// <summary>
        /// Field order must match Encode: four xz corners, then a count, then that many grid
        /// indices. inner is not stored and is rebuilt here, so an object built without Decode
        /// keeps the default inner. A count of zero or less leaves gridIdx null, so an empty array
        /// written by Encode comes back as null.
        /// </summary>
        public void Decode(BinaryReader In)
        {
            StreamExt.ReadVecXZ(In, ref a);
            StreamExt.ReadVecXZ(In, ref b);
            StreamExt.ReadVecXZ(In, ref c);
            StreamExt.ReadVecXZ(In, ref d);
            inner = (c - b).normalized;

            int friendTeamCount = In.ReadInt32();
            if (friendTeamCount > 0)
            {
                gridIdx = new int[friendTeamCount];
                for (int i = 0; i < friendTeamCount; i++)
                {
                    gridIdx[i] = In.ReadInt32();
                }
            }
            else
            {
                gridIdx = null;
            }
        }

        /// <summary>
        /// Grows the quad by the radius on every side and tests only the circle centre. Example
        /// with a=(0,0), b=(4,0), c=(4,2), d=(0,2) and radius 1: offSetX=(1,0) and offSetZ=(0,1),
        /// which gives m=(-1,-1), n=(5,-1), o=(5,3), p=(-1,3). The signs assume d lies opposite b,
        /// with a→b and b→c as the two edge directions.
        /// </summary>
        public bool Hit(KCircleInfo ci)
        {
            Vec3 m, n, o, p;
            LFixed rd = ci.radius;
            Vec3 offSetX = (b - a).normalized * rd;
            Vec3 offSetZ = (c - b).normalized * rd;
            m = a - offSetZ - offSetX;
            n = b + offSetX - offSetZ;
            o = c + offSetX+ offSetZ;
            p = d - offSetX + offSetZ;

            return MyPhys.InQuad(ref m, ref n, ref o, ref p, ref ci.center);
        }

        public bool Hit(KRectInfo ri)
        {
            return MyPhys.Hit(this, ri);
        }

        /// <summary>
        /// Measures how far p lies from the line through b, along inner; the dot product is a
        /// distance because inner has unit length. If that distance is under twice marginDis, p
        /// moves along inner until it is exactly twice marginDis away. Example: marginDis 0.5 and a
        /// distance of 0.3 give restoreLength 0.7, so the result ends 1.0 away; a point already 1.0
        /// or more away comes back unchanged. The caller's p is not modified.
        /// </summary>
        public Vec3 AdjustToCorrectPos(ref Vec3 p, LFixed marginDis) {
            Vec3 cp = p;
            Vec3 cb = p - b;
            // cp到平面的距离 = cp. dot (法线).
            LFixed currDis = Vec3.FastDot(ref cb, ref inner);
            LFixed restoreLength = marginDis*2 - currDis; // 2 diameter
            if (restoreLength.L > 0)
            {
                cp += restoreLength * inner;
            }
            return cp;
        }

        /// <summary>
        /// Writes 0 as the count when gridIdx is null, which Decode turns back into null.
        /// </summary>
        public void Encode(BinaryWriter Out)
        {
            StreamExt.WriteVecXZ(Out, ref a);
            StreamExt.WriteVecXZ(Out, ref b);
            StreamExt.WriteVecXZ(Out, ref c);
            StreamExt.WriteVecXZ(Out, ref d);

            if (gridIdx == null)
            {
                Out.Write(0);
            }
            else
            {
                Out.Write(gridIdx.Length);
                for (int i = 0, len = gridIdx.Length; i < len; ++i)
                {
                    Out.Write(gridIdx[i]);
                }
            }
        }

        /// <summary>
        /// Any index outside 0 to 3 returns Vec3.forward instead of a corner.
        /// </summary>
        public Vec3 PointAt(int i) {
            switch (i)
            {
                case 0:
                    return a;
                case 1:
                    return b;
                case 2:
                    return c;
                case 3:
                    return d;
                default:
                    return Vec3.forward;
            }
        }

        /// <summary>
        /// Copies only x and z and forces y to 0. Every index other than 0, 1 or 2, including
        /// negatives and values above 3, gives corner d.
        /// </summary>
        public void PointAt(int i, ref Vec3 ptOut){
            ptOut.y.L = 0;
            switch (i)
            {
                case 0:
                    ptOut.x.L = a.x.L; ptOut.z.L = a.z.L; break;
                case 1:
                    ptOut.x.L = b.x.L; ptOut.z.L = b.z.L; break;
                case 2:
                    ptOut.x.L = c.x.L; ptOut.z.L = c.z.L; break;
                default:
                    ptOut.x.L = d.x.L; ptOut.z.L = d.z.L; break;
            }
        }

        /// <summary>
        /// NOTE 顺时针.
        /// 0   1
        /// 2   3
        /// </summary>
        public Vec3 SideVector(int i) {
            // Side i runs from corner i to corner i+1, wrapping from d back to a; an index out of
            // range returns Vec3.forward.
            switch (i)
            {
                case 0:
                    return b - a;
                case 1:
                    return c - b;
                case 2:
                    return d - c;
                case 3:
                    return a - d;
                default:
                    return Vec3.forward;
            }
        }

        // 获取第i条边. 0 <= i < SidesCount .
        public KSideInfo SideAt(int i){
            // Sides follow the same a→b→c→d→a order as SideVector. For an index outside 0 to 3 the
            // endpoints stay as KSideInfo.Get returned them, and only parent is set.
            KSideInfo info = KSideInfo.Get();
            switch (i)
            {
                case 0:
                    info.a = a;
                    info.b = b;
                    break;
                case 1:
                    info.a = b;
                    info.b = c;
                    break;
                case 2:
                    info.a = c;
                    info.b = d;
                    break;
                case 3:
                    info.a = d;
                    info.b = a;
                    break;
                default:
                    break;
            }
            info.parent = this;
            return info;
        }

        /// <summary>
        /// Null when the decoded count was zero or negative; otherwise it holds exactly the number
        /// of entries read.
        /// </summary>
        public int[] gridIdx;
    }
}
