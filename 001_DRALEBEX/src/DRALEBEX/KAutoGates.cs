/*
 * Owns one KAutoGateLogic per entry of the born-position auto-gate data, where each entry is a
 * list of static rectangle indices in KPhys.Current. InitLogic rebuilds the gates, and OnUpdate
 * gives every gate the current hero list on each call. SetForceOpen passes a forced state to all
 * gates, but only gates of the matching team take it.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
	public class KAutoGates : IUpdateItemLogic,IDisposable
	{
		public List<KAutoGateLogic> mGateLogics = new List<KAutoGateLogic>();
		public KAutoGates()
		{

		}

		private void InitGatesStatus()
        {
			// Clearing first makes a repeat InitLogic replace the gates instead of adding to them;
			// the pvpRecord argument is not read.
			mGateLogics.Clear();
			var ag = KernalCache.Instance.BornPosData.AutoGates;
			var phys = KPhys.Current;
			for (int i = 0,icnt=ag.Count; i < icnt; i++)
            {
				var ggl = new KAutoGateLogic();
				ggl.InitLogic(ag[i], phys);
				mGateLogics.Add(ggl);
            }
        }

        public void InitLogic(TBL.X_Mode.Data.Values pvpRecord)
        {
			InitGatesStatus();
        }

		public bool OnUpdate()
		{
			var heros = KEntityManager.Current.Heros.GetList();
			for (int i = 0, icnt = mGateLogics.Count; i < icnt; i++)
			{
				var ggl = mGateLogics[i];
				ggl.UpdateLogic(heros);
			}
			return false;
		}
		/// <summary>
		/// 设定强制打开门
		/// </summary>
		/// <param name="forceOpen"></param>
		/// <param name="teamId"></param>
		public void SetForceOpen(bool forceOpen, int teamId)
		{
			for (int i = 0, icnt = mGateLogics.Count; i < icnt; i++)
			{
				var ggl = mGateLogics[i];
				ggl.SetForceOpen(forceOpen,teamId);
			}
		}
		#region IDisposable Support
		private bool disposedValue = false;

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}
		#endregion
	}
}
