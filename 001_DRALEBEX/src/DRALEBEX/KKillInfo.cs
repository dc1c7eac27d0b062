/*
 * Keeps kill and death counters for an entity, including a kill streak and a multi-kill count that
 * a timer clears once delayTime passes without another kill.
 */
namespace DRALEBEX
{
	public class KKillInfo: KProperty
	{
		public bool ShutDown;
		public int TotalDeadCount;
		public int TotalKilledCount;
		public int LastKilledCount;

		private int mMultiplyTimeout = -1;
		private LFixed delayTime = E_ConstantValue.GetIntLFixedValue(3000);

		public KKillInfo()
		{
		}

		public int ContinueKillCount { get; private set; }
		public int MultiplyKillCount { get; private set; }
		private void AddKillHeroCount()
		{
			ContinueKillCount++;
			MultiplyKillCount++;
			// Each kill cancels the pending timeout and starts a new one, so the window is
			// measured from the latest kill.
			if (KernalCache.HasInstance() && KernalCache.Instance.DriverTimer != null && mMultiplyTimeout >= 0)
			{
				KernalCache.Instance.DriverTimer.RemoveTimeout(mMultiplyTimeout);
				mMultiplyTimeout = -1;
			}
			mMultiplyTimeout = KernalCache.Instance.DriverTimer.SetTimeout(OnDelayTimeOut, delayTime);
		}

		private void OnDelayTimeOut(ITimerContext param)
		{
			MultiplyKillCount = 0;
			KernalCache.Instance.DriverTimer.RemoveTimeout(mMultiplyTimeout);
		}
		public void ResetKillHeroCount()
		{
			// ShutDown is set when a streak of three or more ends, and it is not cleared here.
			if (ContinueKillCount >= 3)
			{
				ShutDown = true;
			}
			ContinueKillCount = 0;
		}

		public int DeadCount { get; private set; }
		public void AddDeadCount()
		{
			DeadCount++;
		}

		public void ResetDeadCount()
		{
			DeadCount = 0;
		}

		public void AddTotalDeadCount()
		{
			TotalDeadCount++;
		}

		public void AddTotalKilledCount()
		{
			TotalKilledCount++;
		}

		public void AddLastKilledCount()
		{
			LastKilledCount++;
			AddKillHeroCount();
		}
	}
}
