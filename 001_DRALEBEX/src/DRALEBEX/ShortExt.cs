namespace DRALEBEX
{
    /// <summary>
    /// Angles in whole degrees kept as short.
    /// </summary>
    public static class ShortExt
    {
        /// <summary>
        /// Brings the angle into 0 to 360 by whole turns; 360 itself stays 360.
        /// </summary>
        public static short ClampAngle(this short angle)
        {
            int a = angle;
            while (a < 0)
            {
                a += 360;
            }
            while (a > 360)
            {
                a -= 360;
            }
            return (short)a;
        }
    }
}
