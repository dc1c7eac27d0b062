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

        public bool Overlaps(ref BoundAreaD other)
        {
            return xMin.L <= other.xMax.L && other.xMin.L <= xMax.L && zMin.L <= other.zMax.L && other.zMin.L <= zMax.L;
        }
    }
}
