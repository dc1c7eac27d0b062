namespace DRALEBEX
{
    /// <summary>
    /// Axis-aligned bound of a trigger on the XZ plane, used by KPhys to find the grid cells a shape
    /// covers and to skip shapes whose bounds do not overlap.
    /// </summary>
    public struct BoundAreaD
    {
        public LFixed xMin;
        public LFixed xMax;
        public LFixed zMin;
        public LFixed zMax;

        public LFixed xCen
        {
            get { return (xMin + xMax) / 2; }
        }

        public LFixed zCen
        {
            get { return (zMin + zMax) / 2; }
        }

        /// <summary>
        /// The corners of the bound as a quad, counter-clockwise from (xMin, zMin).
        /// </summary>
        public Vec3 a
        {
            get { return new Vec3(xMin, LFixed.zero, zMin); }
        }

        public Vec3 b
        {
            get { return new Vec3(xMax, LFixed.zero, zMin); }
        }

        public Vec3 c
        {
            get { return new Vec3(xMax, LFixed.zero, zMax); }
        }

        public Vec3 d
        {
            get { return new Vec3(xMin, LFixed.zero, zMax); }
        }

        public bool Overlaps(ref BoundAreaD other)
        {
            return xMin.L <= other.xMax.L && other.xMin.L <= xMax.L && zMin.L <= other.zMax.L && other.zMin.L <= zMax.L;
        }
    }
}
