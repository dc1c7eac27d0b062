/*
 * Angle helpers for the fixed-point logic types. Delta gives the signed shorter turn between two
 * integer angles, and CalculateRot wraps the angle from Tr.Angle in a Rot. OffsetTools
 * re-expresses a position relative to the hero in the hero's yaw-only frame.
 */
using System.Linq;

namespace DRALEBEX
{
    public static class CalAngle
    {
        //与0的误差值
        public const float ZERO = 0.000001f;

        #region 计算角度差

        /// <summary>
        /// 计算向量之间的角度差
        /// </summary>
        /// <param name="x">0-360</param>
        /// <param name="y">0-360</param>
        public static int Delta(int x, int y)
        {
            // 360 is added only once, so inputs are expected in -360..360.
            x = x >= 0 ? x : 360 + x;
            y = y >= 0 ? y : 360 + y;

            int x_old = x;
            int y_old = y;

            if (y < x) //角度大小转换，大的数为y，小的数为x
            {
                int t = x;
                x = y;
                y = t;
            }

            var delta = y - x;
            var delta2 = x + 360 - y;


            // del is the shorter arc. The sign is positive when turning the original x forward by
            // del reaches y. For example, x = 350, y = 10 gives del = 20, and 350 + 20 - 360 = 10,
            // so the result is +20; swapping the arguments gives -20.
            var del = delta < delta2 ? delta : delta2;
            if (x_old + del == y_old || x_old + del - 360 == y_old)
                return del;
            else
                return -del;
        }

        #endregion

        #region  rot.y
        //计算dir 与z轴正方向夹角
        public static Rot CalculateRot(LFixed dx, LFixed dy, LFixed dz)
        {
            int rot_y = Tr.Angle(dx, dz);
            return new Rot(rot_y);
        }
        #endregion
    }
}

namespace DRALEBEX
{
    public class OffsetTools
    {
        public OffsetTools()
        {

        }

        public static void PrintLogicOffset(Rot rot, Vec3 startPos, Vec3 heroLogicPos)
        {
            var offset = GetLogicOffset(rot, startPos, heroLogicPos);
        }

        //if no rot, return point from real to logic
        public static Vec3 GetLogicOffset(Rot rot, Vec3 startPos, Vec3 heroLogicPos)
        {
            // Takes the position relative to heroLogicPos, then rotates it by the negated yaw of
            // rot alone, ignoring any pitch or roll in rot. A rot with yaw 90 turns the offset by
            // -90 about Y.
            Vec3 _startpos = startPos - heroLogicPos;

            UnityEngine.Quaternion rot1 = (UnityEngine.Quaternion)rot;
            float roty1 = -rot1.eulerAngles.y;

            UnityEngine.Quaternion factorRot = UnityEngine.Quaternion.Euler(0, roty1, 0);

            _startpos = (Rot)factorRot * _startpos;
            return _startpos;
        }
    }
}
