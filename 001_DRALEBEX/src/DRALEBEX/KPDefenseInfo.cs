/*
 * A defense property in which only the talent defense ratio can be read, through Current. Setting
 * Current throws, and so does reading or writing Additional or Total. Rune defense builds up
 * separately through SetRuneDefense.
 */
using System;

namespace DRALEBEX
{
	public class KPDefenseInfo : KProperty
	{
		public int mBaseDefense;
		public KPDefenseInfo()
		{
		}
		
		public LFixed RuneDefense { get; private set; }

		public void SetRuneDefense(LFixed value)
		{
			// This adds to the stored value and does not replace it, so calls with 5 and then 3
			// leave 8.
			RuneDefense += value;
		}
		
		public LFixed mTalentDefRatio { get; private set; }

		public void SetTalentDefRatio(LFixed val)
		{
			// Unlike SetRuneDefense, this replaces the stored ratio.
			mTalentDefRatio = val;
		}
		
		public LFixed Current
		{
			get
			{
				return mTalentDefRatio;
			}
			set
			{
				throw new Exception("PDefenseInfo Current setting is not allowed");
			}
		}

		public LFixed Additional
		{
			get
			{
				throw new Exception("PDefenseInfo Additional getting is not allowed");
			}
			set
			{
				throw new Exception("PDefenseInfo Additional setting is not allowed");
			}
		}

		public LFixed Total
		{
			get
			{
				throw new Exception("PDefenseInfo Total getting is not allowed");
			}
			set
			{
				throw new Exception("PDefenseInfo Total setting is not allowed");
			}
		}
	}
}
