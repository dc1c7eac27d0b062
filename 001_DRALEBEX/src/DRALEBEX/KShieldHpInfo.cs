/*
 * Health for a shield that reuses the KHpInfo damage code through the overridden Current. The
 * value lives either in a bound KSkillPowerInfo or in its own field, clamped to 0..mMax and
 * mirrored to a display component. ResetValue does nothing, so the base refill does not apply.
 */
namespace DRALEBEX
{
	public class KShieldHpInfo: KHpInfo
	{
		public bool mUsePowerInfo;
		private KDisplayComponent mDisplay;
		private KSkillPowerInfo mSkillPowerInfo;

		private LFixed mCurrent;
		private LFixed mMax;

		public KShieldHpInfo()
		{
		}

		public override LFixed Current
		{
			get
			{
				if (mUsePowerInfo)
				{
					return mSkillPowerInfo.Current;
				}
				return mCurrent;
			}
			set
			{
				if (mUsePowerInfo)
				{
					mSkillPowerInfo.SetCurrent(value);
				}
				else
				{
					if (value < LFixed.zero)
					{
						mCurrent = LFixed.zero;
					}
					else if (value > mMax)
					{
						mCurrent = mMax;
					}
					else
					{
						mCurrent = value;
					}

					if (mDisplay != null)
					{
						mDisplay.SetShieldCurrentHp(mCurrent);
					}
				}
			}
		}

		public override KHpInfo ResetValue()
		{
			return this;
		}

		public void InitSkillInfo(KSkillPowerInfo info)
		{
			mSkillPowerInfo = info;
			if (info != null)
			{
				// mMax is the power's current value at binding time and is not refreshed later.
				mMax = info.Current;
				mCurrent = mMax;
			}
		}

		public void InitDisplayComponent(KDisplayComponent display, int skillId, bool usePowerInfo)
		{
			mUsePowerInfo = usePowerInfo;
			// A display is bound only when the shield keeps its own value; with power info it
			// stays unbound.
			if (!usePowerInfo)
			{
				mDisplay = display;
				if(display != null)
				{
					display.SetShieldCurrentHp(mCurrent);
					display.SetShieldMaxHp(mMax);
					display.SetShieldSkillId(skillId);
				}
			}
		}

		public void ResetDisplayComponent()
		{
			mUsePowerInfo = false;

			if (mDisplay != null)
			{
				mDisplay.SetShieldCurrentHp(LFixed.zero);
				mDisplay.SetShieldMaxHp(LFixed.zero);
				mDisplay.SetShieldSkillId(0);
				mDisplay = null;
			}
		}
	}
}
