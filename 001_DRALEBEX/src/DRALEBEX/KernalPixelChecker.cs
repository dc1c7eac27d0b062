using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Marks the ground covered by pieces of a trail on a grid of square pixels around the start
    /// point. A piece covers the pixels whose centres lie within the range given to Init; a pixel
    /// covered by several pieces stays on until every one of them is removed.
    /// </summary>
    public class KernalPixelChecker
    {
        Vec3 mOrigin;
        LFixed mPixelSize;
        LFixed mRange;
        Dictionary<long, int> mPixels = new Dictionary<long, int>();

        public void Init(Vec3 origin, LFixed pixelSize, LFixed range)
        {
            mOrigin = origin;
            mPixelSize = pixelSize;
            mRange = range;
            mPixels.Clear();
        }

        public void AddPixels(Vec3 pos)
        {
            Mark(pos, 1);
        }

        public void RemovePixels(Vec3 pos)
        {
            Mark(pos, -1);
        }

        /// <summary>
        /// True when no pixel within radius of pos is on.
        /// </summary>
        public bool CheckPixelsOff(Vec3 pos, LFixed radius)
        {
            return !CheckPixelsOn(pos, radius);
        }

        /// <summary>
        /// True when some pixel within radius of pos is on.
        /// </summary>
        public bool CheckPixelsOn(Vec3 pos, LFixed radius)
        {
            bool on = false;
            ForEachPixel(pos, radius, (key) =>
            {
                if (mPixels.ContainsKey(key))
                    on = true;
            });
            return on;
        }

        void Mark(Vec3 pos, int delta)
        {
            ForEachPixel(pos, mRange, (key) =>
            {
                int count;
                mPixels.TryGetValue(key, out count);
                count += delta;
                if (count > 0)
                    mPixels[key] = count;
                else
                    mPixels.Remove(key);
            });
        }

        void ForEachPixel(Vec3 pos, LFixed radius, System.Action<long> visit)
        {
            LFixed x = (pos.x - mOrigin.x) / mPixelSize;
            LFixed z = (pos.z - mOrigin.z) / mPixelSize;
            LFixed r = radius / mPixelSize;
            LFixed rr = r * r;
            for (int i = (x - r).floor, imax = (x + r).ceil; i <= imax; ++i)
            {
                for (int j = (z - r).floor, jmax = (z + r).ceil; j <= jmax; ++j)
                {
                    LFixed dx = i + LFixed.half - x;
                    LFixed dz = j + LFixed.half - z;
                    if (dx * dx + dz * dz <= rr)
                        visit(((long)i << 32) | (uint)j);
                }
            }
        }
    }
}
