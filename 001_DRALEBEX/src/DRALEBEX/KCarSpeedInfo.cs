/*
 * Holds car speed data: a list of base speeds, the current speed, and a retrogress speed that
 * starts at zero.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KCarSpeedInfo
    {
        public List<LFixed> mBaseSpeed = new List<LFixed>();
        public LFixed Current { get; set; }
        public LFixed mRetrogressSpeed = LFixed.zero;
    }
}
