/*
 * Deterministic pseudo-random source: a 32-bit linear congruential seed whose upper 16 bits feed
 * integer ranges, with fixed-point and angle helpers built on Range.
 */
namespace DRALEBEX
{
    // 定点随机
    public class XRandom {
        uint _mSeed;

        public XRandom(uint seed = 0) {
            _mSeed = seed;
        }
        public uint mSeed {
            get {
                return _mSeed;
            }
            private set {
                _mSeed = value;
            }
        }

        public void SetSeed(uint seed) {
            _mSeed = seed;
        }

        public int Range(int min, int max) {
            if (min == max) {
                return min;
            } else {
                // Takes the seed's upper 16 bits, reducing them below 32768 when the span is 32768
                // or less, then maps them into [min, max). For example, seed 0x00050000 and
                // Range(0, 10) give 5. When min equals max, min is returned without advancing the
                // seed.
                var nextUInt16 = max - min > 32768 ? mSeed >> 16 : (mSeed >> 16) % 32768;
                var result = min + (int)nextUInt16 % (max - min);
                SeedNext();
                return result;
            }            
        }

        void SeedNext() {
            // uint arithmetic wraps modulo 2^32; from seed 0 the next seed is 12345.
            mSeed = mSeed * 1103515245 + 12345;
        }

        public LFixed RangeFloat(LFixed min, LFixed max) {
            long intValue = Range(0, 0x4000);
            LFixed factor = new LFixed(ref intValue);
            return min + (max - min) * factor;
        }

        public int NextInt {
            get {
                return Range(0, 0xffff);
            }
        }

        public Vec3 RangeCircle(LFixed radius) {
            return RangeCircle(radius, LFixed.zero);
        }

        public Vec3 RangeCircle(LFixed radius, LFixed minRadius) {
            var angle = Range(0, 360);
            // Drawing the squared distance and taking its root spreads points evenly over the
            // ring's area instead of crowding them near the centre.
            var distance = RangeFloat(minRadius * minRadius, radius * radius);
            var realDitance = distance.sqrt;
            Rot fRot = new Rot(angle);
            Vec3 offset = new Vec3(LFixed.zero, realDitance);
            offset = fRot * offset;
            return offset;
        }

        public Vec3 RangeCircle(LFixed radius, LFixed minRadius, LFixed startAngle, LFixed endAngle) {
            int finalAngle;
            var startAngle_ = startAngle.round;
            var endAngle_ = endAngle.round;
            startAngle_ = Tr.FixAngle( startAngle_);
            endAngle_ = Tr.FixAngle(endAngle_);
            // Equal angles take the else branch and cover the full circle. Wrap example: start 300
            // and end 30 give a gap of 90, so the angle falls in 300..389 before FixAngle.
            if (endAngle_ > startAngle_) {
                finalAngle = Range(startAngle_, endAngle_);
            } else {
                // 考虑环绕
                var gap = 360 - startAngle_ + endAngle_;
                finalAngle = Tr.FixAngle( Range(0, gap) + startAngle_);
            }
            var distance = RangeFloat(minRadius * minRadius, radius * radius);
            var realDitance = distance.sqrt;
            Rot fRot = new Rot(finalAngle);
            Vec3 offset = new Vec3(LFixed.zero, realDitance);
            offset = fRot * offset;
            return offset;
        }
    }

}
