/*
 * Long counterpart of the int id generator. Each read of Next returns the seed and then adds one,
 * so after Reset(5) the reads give 5, 6, 7.
 */
namespace DRALEBEX
{
    public class OrderGeneratorLong
    {
        private long mSeed;


        public OrderGeneratorLong() { }

        public long Next
        {
            get { return mSeed++; }
        }

        public void Reset(long newSeed)
        {
            mSeed = newSeed;
        }

        public static readonly OrderGeneratorLong Global = new OrderGeneratorLong();
    }
}
