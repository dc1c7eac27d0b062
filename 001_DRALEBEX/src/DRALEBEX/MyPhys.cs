/*
 * Fixed-point 2D geometry helpers on the XZ plane, built from LFixed scalars and Vec3 points. They
 * cover point-in-triangle and point-in-quad tests, circle-versus-segment and circle-versus-polygon
 * overlap, segment intersection, polygon-versus-polygon overlap by projection,
 * rectangle-versus-circle hits, and sweeps of a moving circle against sides and rectangles. The
 * higher-level checks call the lower ones: the polygon-in-circle tests call InTriangle/InQuad and
 * then LineInterCircle, which calls DisPointToLine. The moving-circle sweeps call
 * CrossoverLineAndCirle and LineCrossLineSegment. The static fields are shared scratch state:
 * sIntersectResultD is filled by Intersect and Intersect2, and range1/range2 are reused by the
 * polygon Hit.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
	public static class MyPhys
	{
        /// <summary>
        /// Finds where the infinite line through a and b meets a circle around center, in XZ only.
        /// dis is how far along the line center projects, and dd is r² minus the squared
        /// perpendicular distance. For example, with a=(0,0,0), b=(10,0,0), center=(5,0,3) and r=5:
        /// dis=5, dd=25-(34-25)=16 and h=4, so p1=(1,0,0) and p2=(9,0,0). The points are not
        /// clamped to the a–b span, so p1 can lie behind a.
        /// </summary>
        public static bool CrossoverLineAndCirle(Vec3 a, Vec3 b, Vec3 center, LFixed r, out Vec3 p1, out Vec3 p2)
        {
            p1 = Vec3.zero; p2 = Vec3.zero;
            var normal = (b - a).normalizedWithoutY;
            // The y of the offset is zeroed so the height difference does not count toward the
            // distances below.
            var dir = center - a; dir.y = LFixed.zero;
            var dis = Vec3.Dot(normal, dir);
            var dd = r * r - (Vec3.Dot(dir, dir) - dis * dis);
            // A negative dd means the perpendicular distance is greater than r and the line misses
            // the circle. Both outs stay zero in that case.
            if (dd < LFixed.zero) { return false; }
            var h = dd.sqrt;
            // The entry point (dis-h) comes first along the direction from a, and the exit point
            // (dis+h) second.
            p1 = a + normal * (dis - h);
            p2 = a + normal * (dis + h);
            return true;
        }

        /// <summary>
        /// Same as the two-point overload, but it only returns the entry point, the one nearer to a
        /// along a→b.
        /// </summary>
        public static bool CrossoverLineAndCirle(Vec3 a, Vec3 b, Vec3 center, LFixed r, out Vec3 p1)
        {
            p1 = Vec3.zero;
            var normal = (b - a).normalizedWithoutY;
            var dir = center - a; dir.y = LFixed.zero;

            var dis = Vec3.Dot(normal, dir);

            var dd = r * r - (Vec3.Dot(dir, dir) - dis * dis);

            if (dd < LFixed.zero) { return false; }

            var h = dd.sqrt;
            p1 = a + normal * (dis - h);
            return true;
        }

        /// <summary>
        /// Tests p against triangle abc in XZ. At each vertex, the cross products of (first edge,
        /// p) and (p, second edge) must not have opposite signs, so p must lie within the angle at
        /// that vertex. Being inside all three angles means being inside the triangle. A product of
        /// exactly zero passes, so points on an edge or on an edge's extension count as inside. The
        /// result does not depend on the winding order.
        /// </summary>
        public static bool InTriangle(Vec3 a, Vec3 b, Vec3 c, Vec3 p)
        {
            var A = c - a;
            var B = p - a;
            var C = b - a;

            // A negative product means p lies outside the angle at a, so the triangle cannot
            // contain it.
            if (Vec3.FastCrossY(ref A, ref B) * Vec3.FastCrossY(ref B, ref C) < 0)
            {
                return false;
            }

            A = a - b;
            B = p - b;
            C = c - b;

            if (Vec3.FastCrossY(ref A, ref B) * Vec3.FastCrossY(ref B, ref C) < LFixed.zero)
            {
                return false;
            }

            A = b - c;
            B = p - c;
            C = a - c;

            if (Vec3.FastCrossY(ref A, ref B) * Vec3.FastCrossY(ref B, ref C) < LFixed.zero)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the same angle test as InTriangle at each of the four vertices. The quad must be
        /// convex with its vertices in boundary order a, b, c, d, so that each vertex's neighbours
        /// are its two edges. Boundary points count as inside.
        /// </summary>
        public static bool InQuad(Vec3 a, Vec3 b, Vec3 c, Vec3 d, Vec3 m)
        {
            var A = d - a;
            var B = m - a;
            var C = b - a;

            if (Vec3.FastCrossY(ref A, ref B) * Vec3.FastCrossY(ref B, ref C) < 0)
            {
                return false;
            }

            A = a - b;
            B = m - b;
            C = c - b;

            if (Vec3.FastCrossY(ref A, ref B) * Vec3.FastCrossY(ref B, ref C) < 0)
            {
                return false;
            }

            A = b - c;
            B = m - c;
            C = d - c;

            if (Vec3.FastCrossY(ref A, ref B) * Vec3.FastCrossY(ref B, ref C) < 0)
            {
                return false;
            }

            A = c - d;
            B = m - d;
            C = a - d;

            if (Vec3.FastCrossY(ref A, ref B) * Vec3.FastCrossY(ref B, ref C) < 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Identical to the by-value InQuad, but its arguments are passed by reference to avoid
        /// copies. It reads them and never writes them.
        /// </summary>
        public static bool InQuad(ref Vec3 a, ref Vec3 b, ref Vec3 c, ref Vec3 d, ref Vec3 m)
        {
            var A = d - a;
            var B = m - a;
            var C = b - a;

            if ((Vec3.FastCrossY(ref A, ref B)) * Vec3.FastCrossY(ref B, ref C) < 0)
            {
                return false;
            }

            A = a - b;
            B = m - b;
            C = c - b;

            if ((Vec3.FastCrossY(ref A, ref B)) * Vec3.FastCrossY(ref B, ref C) < 0)
            {
                return false;
            }

            A = b - c;
            B = m - c;
            C = d - c;

            if ((Vec3.FastCrossY(ref A, ref B)) * Vec3.FastCrossY(ref B, ref C) < 0)
            {
                return false;
            }

            A = c - d;
            B = m - d;
            C = a - d;

            if ((Vec3.FastCrossY(ref A, ref B)) * Vec3.FastCrossY(ref B, ref C) < 0)
            {
                return false;
            }



            return true;
        }

        /// <summary>
        /// Reports whether a circle around p with radius r overlaps triangle abc. It is true if p
        /// is inside the triangle or if any edge comes within r of p. Edges are checked in the
        /// order ab, bc, ca, and the first hit returns.
        /// </summary>
        public static bool TriangleInCircle(Vec3 a, Vec3 b, Vec3 c, Vec3 p, LFixed r)
        {
            if (MyPhys.InTriangle(a, b, c, p))
            {
                return true;
            }

            if (MyPhys.LineInterCircle(a, b, p, r) > 0)
            {
                return true;
            }

            if (MyPhys.LineInterCircle(b, c, p, r) > 0)
            {
                return true;
            }

            if (MyPhys.LineInterCircle(c, a, p, r) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The quad version of TriangleInCircle. The center is tested with InQuad, so the quad must
        /// be convex and in order, and then the edges ab, bc, cd, da are checked against radius r.
        /// </summary>
        public static bool QuadInCircle(Vec3 a, Vec3 b, Vec3 c, Vec3 d, Vec3 p, LFixed r)
        {
            if (MyPhys.InQuad(a, b, c, d, p))
            {
                return true;
            }

            if (MyPhys.LineInterCircle(a, b, p, r) > 0)
            {
                return true;
            }

            if (MyPhys.LineInterCircle(b, c, p, r) > 0)
            {
                return true;
            }


            if (MyPhys.LineInterCircle(c, d, p, r) > 0)
            {
                return true;
            }

            if (MyPhys.LineInterCircle(d, a, p, r) > 0)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Projects a horizontal move onto the wall direction and keeps the part along the wall.
        /// For example, moveSpeed=(3,0,4) has magnitude 5, and with wall=(1,0,0) the dot is 0.6, so
        /// the result is (3,0,0).
        /// </summary>
        public static Vec3 CalMoveVel(Vec3 moveSpeed, Vec3 wall)
        {
            moveSpeed.y = LFixed.zero;
            var magnitude = moveSpeed.fastMagnitude;
            wall.y = LFixed.zero;

            // The magnitude is taken before normalizing, because Normalize would otherwise reduce
            // the length to one.
            moveSpeed.Normalize();
            wall.Normalize();

            LFixed dot = Vec3.Dot(moveSpeed, wall);
            LFixed moveAngle = magnitude * dot;
            Vec3 direction = wall * moveAngle;

            return direction;
        }



        /// <summary>
        /// Like QuadInCircle, but reports which edge was hit. Item1 is -1 when p is inside the
        /// quad, 2 together with the edge's endpoints in Item2/Item3 for the first edge within r,
        /// and 0 when nothing is hit. On 0 and -1, Item2 and Item3 keep their default values.
        /// </summary>
        public static XTuple<int, Vec3, Vec3> QuadInCircle3(Vec3 a, Vec3 b, Vec3 c, Vec3 d, Vec3 p, LFixed r)
        {
            XTuple<int, Vec3, Vec3> ret = new XTuple<int, Vec3, Vec3>();

            ret.Item1 = 0;

            if (MyPhys.InQuad(a, b, c, d, p))
            {
                ret.Item1 = -1;
                return ret;
            }

            ret.Item1 = MyPhys.LineInterCircle(a, b, p, r);
            if (ret.Item1 > 0)
            {
                ret.Item2 = a;
                ret.Item3 = b;
                return ret;
            }

            ret.Item1 = MyPhys.LineInterCircle(b, c, p, r);
            if (ret.Item1 > 0)
            {
                ret.Item2 = b;
                ret.Item3 = c;
                return ret;
            }

            ret.Item1 = MyPhys.LineInterCircle(c, d, p, r);
            if (ret.Item1 > 0)
            {
                ret.Item2 = c;
                ret.Item3 = d;
                return ret;
            }

            ret.Item1 = MyPhys.LineInterCircle(d, a, p, r);
            if (ret.Item1 > 0)
            {
                ret.Item2 = d;
                ret.Item3 = a;
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Shared result for Intersect and Intersect2. Each caller receives a copy of the struct,
        /// but on a miss x and z still hold the coordinates from an earlier hit, so intersected
        /// must be checked first.
        /// </summary>
        static MyPhys.IntersectResultD sIntersectResultD;
        /// <summary>
        /// Scratch projection intervals for the polygon Hit. They are reset before each axis, and
        /// their contents after a call are not meaningful.
        /// </summary>
        static MyPhys.DoubleRange range1;
        static MyPhys.DoubleRange range2;

        /// <summary>
        /// A closed interval of raw long values that grows as values are added. The empty flag
        /// marks that min and max have not been set yet.
        /// </summary>
        public struct DoubleRange
        {
            public long min;
            public long max;
            public bool empty;
            public string DebugInfo()
            {
                return string.Format("min:{0} max:{1}", min, max);
            }

            public void Reset()
            {
                empty = true;
            }

            /// <summary>
            /// The constructor still sets empty, so the first Add replaces _min and _max rather
            /// than extending them.
            /// </summary>
            public DoubleRange(long _min, long _max)
            {
                this.empty = true;
                this.min = _min;
                this.max = _max;
            }
            /// <summary>
            /// Widens the interval to include x. It returns true only when min or max changed, or
            /// on the first value. For example, adding 3, then 7, then 5 gives [3,7], and the last
            /// Add returns false.
            /// </summary>
            public bool Add(long x)
            {
                if (this.empty)
                {
                    this.min = this.max = x;
                    this.empty = false;
                    return true;
                }
                else if (x < this.min)
                {
                    this.min = x;
                    return true;
                }
                else if (x > this.max)
                {
                    this.max = x;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Overlap test on closed intervals, so touching ends count. For example, [0,5] and
            /// [5,9] overlap, but [0,5] and [6,9] do not. The empty flags are not consulted.
            /// </summary>
            public bool IntersectWith(ref DoubleRange r)
            {
                if (r.min > this.max)
                {
                    return false;
                }
                if (this.min > r.max)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The outcome of a 2D segment test. x and z are only meaningful when intersected is true.
        /// </summary>
        public struct IntersectResultD
        {
            public bool intersected;
            public LFixed x;
            public LFixed z;
        }

        /// <summary>
        /// Solves for where the lines through ab and cd cross, then keeps the point only if it lies
        /// within both segments' coordinate ranges. For example, a=(0,0), b=(2,2), c=(0,2) and
        /// d=(2,0) give factor=8, X0=8/8=1 and Y0=1, so the hit is at (1,1).
        /// </summary>
        public static IntersectResultD Intersect2(ref Vec3 a, ref Vec3 b, ref Vec3 c, ref Vec3 d)
        {
            sIntersectResultD.intersected = false;
            // factor is the cross product of the two direction vectors. It is zero when the lines
            // are parallel or collinear, in which case no hit is reported.
            LFixed factor = ((b.z - a.z) * (d.x - c.x) - (a.x - b.x) * (c.z - d.z));
            if (factor == LFixed.zero)
            {
                return sIntersectResultD; //平行
            }
            LFixed X0 = ((b.x - a.x) * (d.x - c.x) * (c.z - a.z) + (b.z - a.z) * (d.x - c.x) * a.x - (d.z - c.z) * (b.x - a.x) * c.x) / factor;
            LFixed Y0 = -((b.z - a.z) * (d.z - c.z) * (c.x - a.x) + (b.x - a.x) * (d.z - c.z) * a.z - (d.x - c.x) * (b.z - a.z) * c.z) / factor;

            // A product of differences of at most zero means the coordinate lies between the two
            // endpoints, inclusive, on each axis of each segment.
            if ((X0 - a.x) * (X0 - b.x) <= LFixed.zero
                && (Y0 - a.z) * (Y0 - b.z) <= LFixed.zero
                && (X0 - c.x) * (X0 - d.x) <= LFixed.zero
                && (Y0 - c.z) * (Y0 - d.z) <= LFixed.zero)
            {//交点在线段上
                sIntersectResultD.intersected = true;
                sIntersectResultD.x = X0;
                sIntersectResultD.z = Y0;
                return sIntersectResultD;
            }
            return sIntersectResultD;
        }

        /// <summary>
        /// Straddle test. c and d must not lie strictly on the same side of line ab, and a and b
        /// must not lie strictly on the same side of line cd. The dot products include y, unlike
        /// Intersect_Bool, which zeroes it.
        /// </summary>
        public static IntersectResultD Intersect(Vec3 a, Vec3 b, Vec3 c, Vec3 d)
        {
            sIntersectResultD.intersected = true;

            // Rotates a-b by 90° in XZ, (x,z)→(z,-x), to get a normal. Its dot product with a
            // point, minus that of a point on the line, gives a signed distance scaled by the
            // segment length.
            Vec3 ab_normal = a - b;
            LFixed tmp = ab_normal.x;
            ab_normal.x = ab_normal.z;
            ab_normal.z = -tmp;

            LFixed ab_intercept = Vec3.Dot(ab_normal, a);
            LFixed c_value = Vec3.Dot(ab_normal, c);
            LFixed d_value = Vec3.Dot(ab_normal, d);

            // A positive product means both endpoints are on the same side, so the segments cannot
            // meet.
            if ((c_value - ab_intercept) * (d_value - ab_intercept) > LFixed.zero)
            {
                sIntersectResultD.intersected = false;
                return sIntersectResultD;
            }

            ab_normal = c - d;
            tmp = ab_normal.x;
            ab_normal.x = ab_normal.z;
            ab_normal.z = -tmp;

            ab_intercept = Vec3.Dot(ab_normal, c);
            c_value = Vec3.Dot(ab_normal, a);
            d_value = Vec3.Dot(ab_normal, b);

            c_value = c_value - ab_intercept;
            d_value = d_value - ab_intercept;

            if (c_value * d_value > 0)
            {
                sIntersectResultD.intersected = false;
                return sIntersectResultD;
            }

            // t is where the signed distance along a→b reaches zero. For example, with a=(0,0),
            // b=(2,2), c=(0,2) and d=(2,0), the values are -4 and 4, so t=0.5 and the point is
            // (1,1).
            LFixed t = c_value / (c_value - d_value);
            var intersection = ((LFixed.one - t) * a + t * b);

            sIntersectResultD.x = intersection.x;
            sIntersectResultD.z = intersection.z;

            return sIntersectResultD;
        }

        /// <summary>
        /// Same straddle test as Intersect, with y zeroed on all four points and no point computed.
        /// A product of exactly zero, meaning an endpoint on the other line, counts as
        /// intersecting.
        /// </summary>
        public static bool Intersect_Bool(Vec3 a, Vec3 b, Vec3 c, Vec3 d)
        {
            a.y = LFixed.zero; b.y = LFixed.zero; c.y = LFixed.zero; d.y = LFixed.zero;
            bool intersected = true;

            Vec3 ab_normal = a - b;
            LFixed tmp = ab_normal.x;
            ab_normal.x = ab_normal.z;
            ab_normal.z = -tmp;
            LFixed ab_intercept = Vec3.Dot(ab_normal, a);
            LFixed c_value = Vec3.Dot(ab_normal, c);
            LFixed d_value = Vec3.Dot(ab_normal, d);
            if ((c_value - ab_intercept) * (d_value - ab_intercept) > LFixed.zero)
            {
                intersected = false;
                return intersected;
            }

            ab_normal = c - d;
            tmp = ab_normal.x;
            ab_normal.x = ab_normal.z;
            ab_normal.z = -tmp;
            ab_intercept = Vec3.Dot(ab_normal, c);
            c_value = Vec3.Dot(ab_normal, a);
            d_value = Vec3.Dot(ab_normal, b);
            if ((c_value - ab_intercept) * (d_value - ab_intercept) > LFixed.zero)
            {
                intersected = false;
                return intersected;
            }

            return intersected;
        }

        /// <summary>
        /// Compares raw values against the box grown by radius on every side. Corners are tested as
        /// square, so a center diagonally off a corner can return true while being more than radius
        /// from the box. For example, with box [0,1]² and radius 1, center (1.9,1.9) returns true.
        /// </summary>
        public static bool AABB_Hit_Circle(LFixed xMin, LFixed xMax, LFixed zMin, LFixed zMax
            , LFixed xCen, LFixed zCen, LFixed radius)
        {
            if (xCen.L < xMin.L - radius.L)
            {
                return false;
            }
            if (xCen.L > xMax.L + radius.L)
            {
                return false;
            }
            if (zCen.L < zMin.L - radius.L)
            {
                return false;
            }
            if (zCen.L > zMax.L + radius.L)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A=AB,B=c
        /// </summary>
        /// <returns>&gt; 0相交;else不相交</returns>
		public static int LineInterCircle(Vec3 a, Vec3 b, Vec3 c, LFixed Radius2)
        {
            // Returns 2 when the segment ab comes within Radius2 of c in XZ, and 0 otherwise; it
            // never returns any other value. Radius2 is used as a radius: it is squared for the
            // endpoint tests and compared unsquared with DisPointToLine.
            var AC = c - a;
            var BC = c - b;
            LFixed r2 = Radius2 * Radius2;
            LFixed A = ((AC.x * AC.x + AC.z * AC.z));
            // An endpoint inside the circle is a hit straight away, with no further tests.
            if (A <= r2)
                return 2;

            LFixed B = ((BC.x * BC.x + BC.z * BC.z));
            if (B <= r2)
                return 2;

            Vec3 v1;

            Vec3 v2;

            // Only the endpoint nearer to c needs the beyond-the-end test. If c projects past one
            // end of the segment, it is nearer to that end.
            if (A > B)
            {
                v1 = b - a;
                v2 = c - b;
            }
            else
            {
                v1 = a - b;
                v2 = c - a;
            }

            // A positive dot means c lies beyond the nearer endpoint. The nearest point is then
            // that endpoint, which already failed the radius test.
            if (Vec3.Dot(v1, v2) > 0)
            {
                return 0;
            }

            // For example, with a=(0,0,0), b=(10,0,0), c=(5,0,3) and Radius2=4, the distance is 3,
            // so the result is 2.
            if (DisPointToLine(a, b, c) <= Radius2)
                return 2;

            return 0;
        }


        /// <summary>
        /// Distance from p to segment ab in XZ. cross here is the dot of AB and AP, and it picks
        /// the nearest point: a, b or the projection. For example, with a=(0,0), b=(4,0) and
        /// p=(1,3): cross=4, d2=16, r=0.25, so the foot is (1,0) and the distance is 3.
        /// </summary>
        public static LFixed PointToSegDist(Vec3 a, Vec3 b, Vec3 p)
        {
            var cross = (b.x - a.x) * (p.x - a.x) + (b.z - a.z) * (p.z - a.z);

            // This branch also catches a==b, where cross is zero, so d2 is never used as a zero
            // divisor.
            if (cross <= LFixed.zero)
            {
                var dx = (p.x - a.x);
                var dy = (p.z - a.z);
                return (dx.pow_2 + dy.pow_2).sqrt;
            }

            var d2 = (b.x - a.x) * (b.x - a.x) + (b.z - a.z) * (b.z - a.z);

            if (cross >= d2)
            {
                var dx = (p.x - b.x);
                var dy = (p.z - b.z);
                return (dx.pow_2 + dy.pow_2).sqrt;
            }

            // r is in (0,1) here, so the foot of the perpendicular lies strictly inside the
            // segment.
            var r = cross / d2;
            var px = a.x + (b.x - a.x) * r;
            var py = a.z + (b.z - a.z) * r;

            var d3x = (p.x - px);
            var d3y = (p.z - py);
            return (d3x.pow_2 + d3y.pow_2).sqrt;
        }

        /// <summary>
        /// Distance from p to ab in XZ. When ab is parallel to an axis it is the distance to the
        /// infinite line; otherwise it is the distance to the segment. For example, with a=(0,0,0),
        /// b=(4,0,4) and p=(0,0,4), the cosine at b is about 0.707, so the result is 4·0.707≈2.83.
        /// </summary>
        public static LFixed DisPointToLine(Vec3 a, Vec3 b, Vec3 p)
        {
            p.y = LFixed.zero;
            b.y = LFixed.zero;
            a.y = LFixed.zero;
            // The segment runs along z, so the distance is just the x gap, with no clamping to the
            // endpoints.
            if (a.x == b.x)
            {
                return (p.x - a.x).Abs;
            }

            if (a.z == b.z)
            {
                return (p.z - a.z).Abs;
            }

            Vec3 AB = b - a;
            Vec3 AP = p - a;

            LFixed ABxAP = Vec3.Dot(AB, AP);

            // p projects before a, so a is the nearest point.
            if (ABxAP <= LFixed.zero)
            {
                return Vec3.Distance(a, p);
            }

            Vec3 AB_ = a - b;
            Vec3 BP = p - b;

            // The dot of the two unit vectors is the cosine of the angle at b. A value of zero or
            // less means p lies beyond b.
            ABxAP = Vec3.Dot(AB_.normalizedWithoutY, BP.normalizedWithoutY);
            if (ABxAP <= LFixed.zero)
            {
                return Vec3.Distance(b, p);
            }

            // Rounding can push the cosine slightly above one. Capping it keeps 1-cos² from going
            // negative before the sqrt.
            if (ABxAP > LFixed.one)
            {
                ABxAP = LFixed.one;
            }

            // The variable named cos holds 1-cos², so sin is the sine of the angle at b, and
            // |BP|·sin is the perpendicular distance.
            LFixed cos = LFixed.one - (ABxAP.pow_2);
            LFixed sin = cos.sqrt;

            return BP.fastMagnitude * sin;
        }


        /// <summary>
        /// Squared form of PointToSegDist, which saves the sqrt when comparing against a squared
        /// radius. When cross equals d2, the projection branch runs with r=1, which gives the same
        /// value as the b branch.
        /// </summary>
        public static LFixed PointToSegDist2(Vec3 a, Vec3 b, Vec3 p)
        {
            var cross = (b.x - a.x) * (p.x - a.x) + (b.z - a.z) * (p.z - a.z);

            if (cross <= LFixed.zero)
            {
                var dx = (p.x - a.x);
                var dy = (p.z - a.z);
                return (dx.pow_2 + dy.pow_2);
            }

            var d2 = (b.x - a.x) * (b.x - a.x) + (b.z - a.z) * (b.z - a.z);

            if (cross > d2)
            {
                var dx = (p.x - b.x);
                var dy = (p.z - b.z);
                return dx * dx + dy * dy;
            }

            var r = cross / d2;
            var px = a.x + (b.x - a.x) * r;
            var py = a.z + (b.z - a.z) * r;

            var d3x = (p.x - px);
            var d3y = (p.z - py);
            return d3x.pow_2 + d3y.pow_2;
        }

        /// <summary>
        /// Separating-axis overlap test for two convex polygons. For every side of each polygon,
        /// all vertices of both are projected onto that side's perpendicular. If any axis shows the
        /// two intervals apart, there is no overlap. Projections use raw long values, and with no
        /// sides at all the result is true.
        /// </summary>
        public static bool Hit(IPolygenKernal x, IPolygenKernal y)
        {
            bool hitted = true;

            int xsidecount = x.SidesCount;
            int ysidecount = y.SidesCount;

            var pt = Vec3.zero;
            for (int i = 0; i < xsidecount; i++)
            {
                range1.Reset();
                range2.Reset();
                // Right() is taken as the side's perpendicular. Only its direction matters, since
                // both polygons are projected onto the same axis.
                Vec3 v_perpen_axis = x.SideVector(i).Right();
                for (int j = 0; j < xsidecount; j++)
                {
                    x.PointAt(j, ref pt);
                    range1.Add(Vec3.Dot(ref pt, ref v_perpen_axis).L);
                }
                for (int j = 0; j < ysidecount; j++)
                {
                    y.PointAt(j, ref pt);
                    range2.Add(Vec3.Dot(ref pt, ref v_perpen_axis).L);
                }

                // One separating axis is enough to prove the polygons do not touch.
                if (!range1.IntersectWith(ref range2))
                {
                    return false;
                }
            }

            for (int i = 0; i < ysidecount; i++)
            {
                range1.Reset();
                range2.Reset();
                Vec3 v_perpen_axis = y.SideVector(i).Right();
                for (int j = 0; j < xsidecount; j++)
                {
                    x.PointAt(j, ref pt);
                    range1.Add(Vec3.Dot(ref pt, ref v_perpen_axis).L);
                }
                for (int j = 0; j < ysidecount; j++)
                {
                    y.PointAt(j, ref pt);
                    range2.Add(Vec3.Dot(ref pt, ref v_perpen_axis).L);
                }

                if (!range1.IntersectWith(ref range2))
                {
                    return false;
                }
            }
            return hitted;
        }


        /// <summary>
        /// Circle-versus-rectangle hit. It first tests the corners against the circle. It then
        /// tests whether the center lies inside the rectangle stretched by the radius along each
        /// side direction in turn; the two stretched boxes and the corner discs together make up
        /// the rounded rectangle. The corners must be in order a, b, c, d, with ab and bc adjacent.
        /// </summary>
        public static bool Hit(KRectInfo rect, KCircleInfo circle)
        {
            var center = circle.center;

            Vec3 ca = center - rect.a;
            Vec3 cb = center - rect.b;
            Vec3 cc = center - rect.c;
            Vec3 cd = center - rect.d;

            var la = ca.fastSqrMagnitude.L;
            var lb = cb.fastSqrMagnitude.L;
            var lc = cc.fastSqrMagnitude.L;
            var ld = cd.fastSqrMagnitude.L;

            // When mSizer is positive and all four corners lie within it, the rectangle is
            // entirely inside that inner disc, and this is reported as no hit.
            if (circle.mSizer.L > 0)
            {
                var mr2 = circle.mSizer.pow_2.L;
                if (la <= mr2 && lb <= mr2 && lc <= mr2 && ld <= mr2)
                {
                    return false;
                }
            }

            // Any corner within the radius is a hit.
            var r2 = circle.radius.pow_2.L;
            if (la <= r2)
            {
                return true;
            }

            if (lb <= r2)
            {
                return true;
            }

            if (lc <= r2)
            {
                return true;
            }

            if (ld <= r2)
            {
                return true;
            }

            // Pushes sides ab and cd apart along the bc direction by the radius, which lengthens
            // the box across ab.
            Vec3 s = (rect.c - rect.b).normalized * circle.radius;

            Vec3 a = rect.a - s;
            Vec3 b = rect.b - s;
            Vec3 c = rect.c + s;
            Vec3 d = rect.d + s;

            if (MyPhys.InQuad(ref a, ref b, ref c, ref d, ref center))
            {
                return true;
            }

            // Pushes sides ad and bc apart along the ab direction, which widens the box the other
            // way.
            s = (rect.b - rect.a).normalized * circle.radius;

            a = rect.a - s;
            b = rect.b + s;
            c = rect.c + s;
            d = rect.d - s;

            if (MyPhys.InQuad(ref a, ref b, ref c, ref d, ref center))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Like Hit, without the mSizer check or the corner tests. After the two stretched boxes,
        /// the nearest point on the rectangle is checked against the radius instead.
        /// </summary>
        public static bool Hit2(KRectInfo rect, KCircleInfo circle)
        {
            var center = circle.center;


            Vec3 s = (rect.c - rect.b).normalized * circle.radius;

            Vec3 a = rect.a - s;
            Vec3 b = rect.b - s;
            Vec3 c = rect.c + s;
            Vec3 d = rect.d + s;

            if (MyPhys.InQuad(ref a, ref b, ref c, ref d, ref center))
            {
                return true;
            }

            s = (rect.b - rect.a).normalized * circle.radius;

            a = rect.a - s;
            b = rect.b + s;
            c = rect.c + s;
            d = rect.d - s;

            if (MyPhys.InQuad(ref a, ref b, ref c, ref d, ref center))
            {
                return true;
            }

            Vec3 n = rect.GetNearestPoint(circle.center);

            if ((center - n).fastSqrMagnitude.L <= circle.radius.pow_2.L)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// AB cross CD,return point P.
        /// false if no intersection or line is coincident
        /// </summary>
        public static bool LineCrossLineSegment(ref Vec3 A, ref Vec3 B, ref Vec3 C, ref Vec3 D, out Vec3 P)
        {
            Vec3 AB = B - A;
            Vec3 CD = D - C;
            Vec3 AC = C - A;
            Vec3 AD = D - A;

            // Intersects the infinite line AB with segment CD. cross1 and cross2 are proportional
            // to the signed distances of C and D from AB. For example, if they are -1 and 3, then
            // P=C+CD/4, a quarter of the way from C to D. If C or D lies on the line within
            // kEpsilon, that endpoint is returned with true.
            LFixed cross1 = Vec3.FastCrossY(AB, AC), cross2 = Vec3.FastCrossY(AB, AD);

            if (MathX.Abs(cross1) < LFixed.kEpsilon)
            {
                P = C;
            }
            else if (MathX.Abs(cross2) < LFixed.kEpsilon)
            {
                P = D;
            }
            else
            {
                // A near-zero difference means C and D are equally far from AB, so CD runs
                // parallel to it and there is no single crossing.
                LFixed CD_Length = cross2 - cross1;

                if (MathX.Abs(CD_Length) < LFixed.kEpsilon)
                {
                    P = Vec3.zero; return false;
                }

                P = C - CD * (cross1 / CD_Length);

                // P is assigned before this test, so on a same-side rejection P still holds the
                // crossing of the two extended lines.
                if ((cross2.L < 0 && cross1.L < 0) || (cross2 > 0 && cross1 > 0))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// AB cross CD,return point P.
        /// false if no intersection or line is coincident
        /// </summary>
        public static bool LineSegmentCrossLineSegment(ref Vec3 A, ref Vec3 B, ref Vec3 C, ref Vec3 D, out Vec3 P)
        {
            Vec3 AB = B - A;
            Vec3 CD = D - C;
            Vec3 AC = C - A;
            Vec3 AD = AC + CD;

            // Same as LineCrossLineSegment, followed by a check that P also lies on AB. AD is
            // built as AC+CD, which equals D-A.
            LFixed cross1 = Vec3.FastCrossY(AB, AC), cross2 = Vec3.FastCrossY(AB, AD);

            if (MathX.Abs(cross1) < LFixed.kEpsilon)
            {
                P = C;
            }
            else if (MathX.Abs(cross2) < LFixed.kEpsilon)
            {
                P = D;
            }
            else
            {
                LFixed CD_Length = cross2 - cross1;

                if (MathX.Abs(CD_Length) < LFixed.kEpsilon)
                {
                    P = Vec3.zero; return false;
                }

                P = C - CD * (cross1 / CD_Length);

                if ((cross2.L < 0 && cross1.L < 0) || (cross2 > 0 && cross1 > 0))
                {
                    return false;
                }
            }

            var cp = P - A;
            var m = AB.fastSqrMagnitude;
            LFixed deltaa = Vec3.Dot(ref cp, ref AB);
            // The projection of P-A onto AB must lie between 0 inclusive and |AB|² exclusive, so a
            // crossing exactly at B is rejected.
            if (deltaa >= LFixed.zero && deltaa < m)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves the side outward by the circle radius along Right() of its direction, which is
        /// where the center must pass to touch that side of it. It then intersects the
        /// center→targetPos line with the moved side. The line is not limited to the move's length.
        /// </summary>
        public static bool MoveCircleCrossSide(KCircleInfo circle, KSideInfo side, Vec3 targetPos, out Vec3 crossPoint)
        {
            Vec3 normal = (side.b - side.a).Right().normalized;
            Vec3 offset = normal * circle.radius;
            Vec3 A = side.a + offset;
            Vec3 B = side.b + offset;

            return MyPhys.LineCrossLineSegment(ref circle.center, ref targetPos, ref A, ref B, out crossPoint);
        }

        /// <summary>
        /// Sweeps the circle from its center toward targetPos against a rectangle. It tests the
        /// discs of radius r around the nearest corner and its two neighbours, then the two sides
        /// that meet at that corner. Corners are tried first, so a corner hit returns without the
        /// sides being tested. tangentLine gives the direction to slide along at the contact.
        /// </summary>
        public static bool MoveCircleCrossRect(KCircleInfo circle, KRectInfo rect, Vec3 targetPos, out Vec3 crossPoint, out Vec3 tangentLine)
        {
            int index = rect.GetNearestPointIndex(circle.center);

            int i;

            Vec3 point = Vec3.zero;

            // Corner indices wrap modulo 4, so index-1 and index+1 stay within 0..3.
            for (int iadd = -1; iadd <= 1; ++iadd)
            {
                i = index + iadd;
                if (i < 0) { i += 4; }
                if (i >= 4) { i -= 4; }
                rect.PointAt(i, ref point);
                // The center touches the rectangle at a corner when its path enters the disc of
                // radius r around that corner. The entry point is used as the contact.
                if (CrossoverLineAndCirle(circle.center, targetPos, point, circle.radius, out crossPoint))
                {
                    // At a corner, the tangent is perpendicular to the corner→contact vector.
                    tangentLine = (point - crossPoint).Right();

                    return true;
                }
            }

            // iadd never exceeds 0 here, so only the negative wrap is needed.
            for (int iadd = -1; iadd <= 0; ++iadd)
            {
                i = index + iadd;
                if (i < 0) { i += 4; }
                var side = rect.SideAt(i);

                if (MoveCircleCrossSide(circle, side, targetPos, out crossPoint))
                {
                    tangentLine = side.b - side.a;

                    // Release is called on both the hit and the miss path, before the side is
                    // discarded.
                    side.Release();
                    return true;
                }
                else
                {
                    side.Release();
                }
            }

            crossPoint = Vec3.zero;
            tangentLine = Vec3.zero;

            return false;
        }

        /// <summary>
        /// Offsets CD by r along its Right() normal and intersects line AB with the offset segment,
        /// with P as the crossing. A negative cross product of AB and CD returns false with P zero,
        /// so only moves with one orientation relative to CD are tested.
        /// </summary>
        public static bool MoveCircleCrossLineSegment(ref Vec3 A, ref Vec3 B, ref Vec3 C, ref Vec3 D, LFixed r, out Vec3 P)
        {
            Vec3 AB = B - A;
            Vec3 CD = D - C;

            LFixed cross2 = Vec3.FastCrossY(AB, CD);
            if (cross2.L < 0)
            {
                P = Vec3.zero; return false;
            }
            Vec3 dx = CD.Right().normalized * r;
            Vec3 C2 = C + dx;
            Vec3 D2 = D + dx;
            return MyPhys.LineCrossLineSegment(ref A, ref B, ref C2, ref D2, out P);
        }

        /// <summary>
        /// Holds the ray-versus-rectangle test. The rectangle is axis-aligned, running from (x,z)
        /// to (x+w,z+h).
        /// </summary>
        public static class RayChecker
        {
            /// <summary>
            /// The ray is treated as a full line through origin, in both directions. When dir.x is
            /// zero, only whether origin.x lies within [x,x+w] is checked. When dir.z is zero, only
            /// whether origin.z lies within [z,z+h] is checked.
            /// </summary>
            public static bool RayInRect(LFixed x, LFixed z, LFixed w, LFixed h, Vec3 origin, Vec3 dir)
            {
                if (dir.x == LFixed.zero)
                {
                    if (origin.x < x || origin.x > (x + w))
                    {
                        return false;
                    }
                    return true;
                }
                else if (dir.z == LFixed.zero)
                {
                    if (origin.z < z || origin.z > (z + h))
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    // In the general case, the line z=K·x+b is evaluated at the rectangle's edge
                    // at x, and only that edge is tested. For example, with origin (-5,0,-5), dir
                    // (1,0,1) and a rectangle at 0,0 of size 10×10: K=1, b=0, and y0=0 lies in
                    // [0,10], so the result is true.
                    LFixed K = dir.z / dir.x;
                    LFixed b = origin.z - K * origin.x;
                    LFixed y0 = x * K + b;//计算x位置射线的z值。
                    return y0 >= z && y0 <= (z + h);
                }
            }
        }
	}
}
