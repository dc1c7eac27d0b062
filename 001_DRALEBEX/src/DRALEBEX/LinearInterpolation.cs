/*
 * Finds the point that lies a given distance back along a polyline, measured from its last point.
 * It walks the segments from the end toward the start and subtracts each whole segment length
 * until one segment is long enough to hold what remains. LerpFromEnd only reads the list.
 * LerpFromEnd2 also trims the list in place, so that afterwards it ends at the point it returns.
 * Both set needMove to true only when the distance falls inside the path, and otherwise return the
 * first point.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public static class LinearInterpolation
    {
        public static Vec3 LerpFromEnd(List<Vec3> path, LFixed distance, out bool needMove)
        {
            if (path.Count < 2)
            {
                needMove = false;
                // A single point is returned as it is. An empty list makes path[0] throw
                // ArgumentOutOfRangeException.
                return path[0];
            }

            LFixed cachedTotalDistance = distance;

            int last = path.Count - 1;
            int preLast = last - 1;
            while (preLast >= 0)
            {
                Vec3 a = path[last];
                Vec3 b = path[preLast];

                LFixed distanceA = Vec3.Distance(a, b);

                // Example for points p0, p1, p2 with |p2p1| = 3, |p1p0| = 4 and distance 5: the
                // first segment is shorter than 5, so 2 remains; the second is long enough, so the
                // result is p1 moved 2 units toward p0.
                if (distanceA >= cachedTotalDistance)
                {
                    Vec3 dir = b - a;
                    dir.NormalizeWithoutY();

                    // The step length is whatever distance is still left after subtracting all the
                    // segments already walked, not the distance originally passed in.
                    Vec3 move = dir * cachedTotalDistance;

                    needMove = true;
                    return a + move;
                }

                cachedTotalDistance -= distanceA;

                // Move to the previous segment
                preLast--;
                last--;
            }

            needMove = false;
            return path[0];
        }

        //from the end of the path,shorten the path until reach a distance
        //return the new end point ,needMove indicates whether the distance was reached within the path
        public static Vec3 LerpFromEnd2(List<Vec3> path, LFixed distance, out bool needMove)
        {
            if (path.Count < 2)
            {
                needMove = false;
                return path[0];
            }

            LFixed cachedTotalDistance = distance;

            int last = path.Count - 1;
            int preLast = last - 1;
            while (preLast >= 0)
            {
                Vec3 a = path[last];
                Vec3 b = path[preLast];

                LFixed distanceA = Vec3.Distance(a, b);

                if (distanceA >= cachedTotalDistance)
                {
                    Vec3 dir = b - a;
                    dir.NormalizeWithoutY();

                    Vec3 move = dir * cachedTotalDistance;

                    needMove = true;
                    // Earlier passes removed the end point of each segment already walked. The
                    // found point therefore replaces the current end of the list, and the list now
                    // stops there.
                    return path[path.Count - 1] = a + move;
                }

                cachedTotalDistance -= distanceA;

                // Move to the previous segment
                preLast--;
                last--;

                // Removing the last element keeps path[Count - 1] equal to path[last] for the next
                // pass. When the whole path is shorter than the distance, only the first point is
                // left in the list.
                path.RemoveAt(path.Count - 1);
            }

            needMove = false;
            return path[0];
        }
    }
}
