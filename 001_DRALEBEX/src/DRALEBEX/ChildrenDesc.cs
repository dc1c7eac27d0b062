/*
 * Parses a children-description string of the form time:id,id|time:id,id into a list of records,
 * each holding a trigger time and its integer IDs, and finds a record by its time.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
	[Serializable]
	public class ListRecord : List<int>
	{
		public int mTriggerTime;
		public ListRecord() 
		{
		}

		public ListRecord Parse(string str)
		{
			// Clearing first means a reused record keeps only the newly parsed IDs; e.g. "3:1,2"
			// gives mTriggerTime 3 and IDs [1,2], while text with no ':' throws at strArr[1].
			this.Clear();

			string[] strArr = str.Split(':');

			mTriggerTime = int.Parse(strArr[0]);

			string[] intArr = strArr[1].Split(',');

			foreach (var s in intArr)
			{
				if (StringExt.Filled(s))
				{
					int id = int.Parse(s);

					this.Add(id);
				}
			}

			return this;
		}
	}

	[Serializable]
	public class ChildrenDescInfo : List<ListRecord>
	{
		public ChildrenDescInfo()
		{
		}

		public ListRecord Find(int timeID)
		{
			// Returns the first record whose trigger time equals timeID, or null when none
			// matches.
			ListRecord v = null;

			foreach (var record in this)
			{
				if (record.mTriggerTime == timeID)
				{
					v = record;
					break;
				}
			}

			return v;
		}

		public ChildrenDescInfo Parse(string str)
		{
			// Nothing is cleared here, so parsed records are appended after any already held.
			if (StringExt.Filled(str))
			{
				string[] strs = str.Split('|');

				if (strs.Length > 0)
				{
					foreach (var tmp in strs)
					{
						ListRecord v = new ListRecord().Parse(tmp);
						this.Add(v);
					}
				}
			}

			return this;
		}
	}
}
