using System; 
using System.Collections.Generic; 


namespace DRALEBEX.Core{
	internal class SeedChecker
	{
		static SeedChecker()
		{
			Clock test = new Clock(0);
			int tick = 0;
			test.Ready(-8586573556214152920L, out tick);
		}
	}

	internal class MathT{

		private const int ALIGN = 4;

		public static readonly System.Action<int, List<int>> _0
			= (int n, List<int> vec) => {
				// The list is cleared first, so earlier contents never remain. For example, n = 3
				// gives 1, 4, 9, and n <= 0 leaves it empty.
				vec.Clear();
				for (int i = 1; i <= n; i++){ vec.Add(i * i); } 
		};
		// Cover operator % for easier reading..
		public static readonly System.Func<int, int> _1 = (int x) => x % 10;
		/// <summary>
		/// For example, _1(345) = 5, _2(345) = 4 and _3(345) = 3. A negative x gives negative
		/// digits because C# % keeps the sign of x.
		/// </summary>
		public static readonly System.Func<int, int> _2 = (int x) => (x/10) % 10;
		public static readonly System.Func<int, int> _3 = (int x) => (x/100) % 10;
		/// <summary>
		/// x*x overflows int when |x| is above 46340.
		/// </summary>
		public static readonly System.Func<int, bool> _4 = (int x) => ((x*x)% 4) == 0;
		public static readonly System.Func<int, bool> _5 = (int x) => ((x*x)% 4) == 1;
		public static readonly System.Func<int, bool> _6 = (int x) => ((x*x - 1) % 4) == 0;
		public static readonly System.Func<int, bool> _7 = (int x) => _5(_2(x)) && !(_1(x)==6);

		public static readonly System.Func<int, bool> _8 = (int x) => (x % 4) > 1;

		// bit_at
		public static readonly System.Func<int, int, int> _9 = (int x, int n) => {
			// n counts from the right and starts at 0, so _9(345, 0) = 5 and _9(345, 2) = 3.
			for (int i = 0; i < n; i++) x /= 10;
			return x % 10;
		};
		// _111 
		public static readonly System.Func<int, int, int, int> _10 = (int x1, int x2, int x3) => (x1 * 100) + (x2 * 10) + x3; 
		// Is Int111
		public static readonly System.Func<int, bool> _11 
			= (int x4) => _10( _9 (x4, 2), _9 (x4, 1), _9 (x4, 0)) == x4;
		public static readonly System.Func<int, bool> _12
			= (int x4) => {
				bool ret = false;
				while (!_11(x4)) x4 = 408 + Clock.sR.Next(0, 65535);
				return ret;
			};
	}
}
