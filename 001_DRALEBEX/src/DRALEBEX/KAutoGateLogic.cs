/*
 * Drives one automatic gate: a sensor rectangle decides whether the gate's blocking rectangles are
 * active. The gate opens while a living hero of the gate's team stands inside the sensor, or while
 * it is forced open. InitLogic must run first to pick the sensor, the team and the door
 * rectangles. UpdateLogic then switches colliders and path finder hits only when the open state
 * changes, and on closing pushes enemy heroes out of the sensor area.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
	public class KAutoGateLogic : IDisposable
	{
		private List<KRectInfo> mColliders = new List<KRectInfo>();
		public bool mIsOpen;
		private KRectInfo mCheckCollider;
		private int mTeamId;

		public KAutoGateLogic()
		{

		}

		private bool mForceOpen;
		public void SetForceOpen(bool value,int teamId)
		{
			if (mTeamId==teamId)
			{
				mForceOpen = value;
			}
		}
		/// <summary>
		/// The first index names the sensor rectangle and the rest name door rectangles. With fewer
		/// than two indices nothing is set up, so the sensor stays null and heroes can never open
		/// the gate.
		/// </summary>
		public void InitLogic(List<int> indexList,KPhys kphys)
		{
			if (indexList.Count<=1)
			{
				return;
			}
			mCheckCollider = kphys.GetStaticRectByIndex(indexList[0]);
			mTeamId = -1;
			if (mCheckCollider!=null)
			{
				// The sensor is disabled so it serves only Hit tests and does not block movement.
				// Its tag gives the team: TEAM_A is 0, TEAM_B is 1 and any other tag leaves -1.
				mCheckCollider.SetEnabled(false);
				if (mCheckCollider.Tag==E_TagI.TEAM_A)
				{
					mTeamId = 0;
				}
				else if (mCheckCollider.Tag == E_TagI.TEAM_B)
				{
					mTeamId = 1;
				}
			}
			KernalAStarPathFinder asf = KernalCache.Instance.PathFinder;
			for (int i = 1, icnt = indexList.Count; i < icnt; i++)
			{
				var col = kphys.GetStaticRectByIndex(indexList[i]);
				mColliders.Add(col);
				// Doors start marked as blocking in the path finder, which matches mIsOpen
				// starting false.
				if (asf!=null)
				{
					asf.ChangeHit(col, true);
				}
			}
		}

		/// <summary>
		/// 更新逻辑。
		/// </summary>
		public void UpdateLogic(XFragmentList<KeyValue<int, KernalEntity>> heros)
		{
			// Forcing open wins over presence, so a forced gate stays open even with no teammate
			// inside.
			bool isOpen = mForceOpen||CheckTeamateIn(heros);
			if (mIsOpen != isOpen)
			{
				mIsOpen = isOpen;
				KernalAStarPathFinder asf = KernalCache.Instance.PathFinder;
				for (int i = 0, icnt = mColliders.Count; i < icnt; i++)
				{
					var col = mColliders[i];
					col.SetEnabled(!isOpen);
					if (asf!=null)
					{
						asf.ChangeHit(col, !isOpen);
					}
				}
				if (isOpen == false)///只有关上的时候才做修正位置的操作
				{
					AdjustEnemyPos(heros);
				}
			}
		}

		private void AdjustEnemyPos(XFragmentList<KeyValue<int, KernalEntity>> heros)
        {
			if (mCheckCollider == null)
			{
				return;
			}
			// Averages the four corners. For example, corners (0,0,0), (4,0,0), (4,0,2) and
			// (0,0,2) sum to (8,0,4), giving center (2,0,1).
			var center = mCheckCollider.a + mCheckCollider.b + mCheckCollider.c + mCheckCollider.d;
			var four = Fix.ToFix(4);
			center.x /= four;
			center.y /= four;
			center.z /= four;
			for (int i = 0, icnt = heros.Count; i < icnt; i++)
			{
				var h = heros[i].value;
				if (h.Model.TeamID == mTeamId)
                {
					continue;
                }
				if (mCheckCollider.Hit(h.KMove.mHitCircleInfo) == false)
				{
					continue;
				}
				// Tries up to 100 pushes with a growing step of k * LFixed._02, starting at zero,
				// and stops at the first one AdjustByCircleInfo accepts. If all of them fail, the
				// hero stays where it is.
				for (int k = 0; k < 100; k++)
				{
					if (h.KMove.AdjustByCircleInfo(h.KMove.mHitCircleInfo, k * LFixed._02, center))
					{
						break;
					}
				}
			}
		}

		private bool CheckTeamateIn(XFragmentList<KeyValue<int, KernalEntity>> heros)
		{
			if (mCheckCollider == null)
			{
				return false;
			}
			for (int i = 0, icnt = heros.Count; i < icnt; i++)
			{
				var h = heros[i].value;
				if (h.Model.TeamID != mTeamId)
				{
					continue;
				}
				if (h.Model.HP.IsDead)
				{
					continue;
				}
				// Returns at the first living teammate overlapping the sensor; dead and enemy
				// heroes are skipped.
				if (mCheckCollider.Hit(h.KMove.mHitCircleInfo))
				{
					return true;
				}
			}
			return false;
		}
		#region IDisposable Support
		private bool disposedValue = false;

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				mColliders.Clear();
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
