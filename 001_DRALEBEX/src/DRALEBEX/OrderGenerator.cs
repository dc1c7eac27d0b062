/*
 * Hands out increasing int ids. Each read of Next returns the current seed and then adds one, and
 * the shared Global instance starts at 0.
 */
namespace DRALEBEX
{
    public class OrderGenerator
    {
        private int mSeed;


        public OrderGenerator() { }

        public int Next
        {
            get { return mSeed++; }
        }

        public void Reset(int newSeed)
        {
            mSeed = newSeed;
        }

        public static readonly OrderGenerator Global = new OrderGenerator();
    }
}
