// Stand-in for the game's server: an account's items, count by id, and when each was last got (its count rose), the
// get_time that the backpack's New tab reads.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class ItemCounts : Dictionary<uint, int>
	{
		public readonly Dictionary<uint, uint> GetTime = new Dictionary<uint, uint>();

		public new int this[uint id]
		{
			get { return base[id]; }
			set
			{
				int count;
				TryGetValue(id, out count);
				if (value > count)
					GetTime[id] = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				base[id] = value;
			}
		}
	}
}
