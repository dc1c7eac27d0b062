/*
 * Yields increasing integers from zero, one per read of Next.
 */
namespace DRALEBEX
{
	public class KOrderGenerator
	{
		int mSeed;
        
		public KOrderGenerator()
		{

		}

		public int Next
		{
			get
			{
                return mSeed++;
			}
		}
	}

}
