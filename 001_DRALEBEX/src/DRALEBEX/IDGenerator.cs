/*
 * Hands out sequential integer IDs starting at Min (500); each Get returns the current value and
 * then increments it.
 */
namespace DRALEBEX
{
	public class IDGenerator
	{
		public const int Min = 500;
		public const int Max = int.MaxValue;

		public int Current { get; private set; }

		public IDGenerator()
		{
			Current = Min;	
		}

		public override string ToString()
		{
			return "IDGenerator";
		}

		public int Get()
		{
			int ret = Current;
			Current++;
			return ret;
		}
	}
}
