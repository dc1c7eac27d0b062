/*
 * Raises a fighting-battery event for its entity when ExecuteHurt is called and the team check
 * passes, but at most once per BASTION_HIT_TIPS_GAP cooldown.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DRALEBEX
{
	public class KBastionHitLogic : KernalComponent
    {
		KCD mCD;

		public KBastionHitLogic()
        {
			LFixed cdTime = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.BASTION_HIT_TIPS_GAP);
			mCD = KernalCache.Instance.CDTool.CreateCD(cdTime, true);
		}

        public void ExecuteHurt()
		{
			// The cooldown restarts only when an event is queued, so any hits during the gap add
			// nothing.
			if (mCD.TimeOut && CheckMyTeamExist())
            {
				mCD.SetStart();
				var kdp = KernalCache.Instance.DataPool;
				var kvbhd = kdp.BastionHitPool.GetNode();
				kvbhd.SetType(E_EventType.E_Event_Bastion_FightingBattery);
				kvbhd.SetEntityId(Entity.Model.ID);
				Entity.Model.EventCache.Add(kvbhd);
			}
		}


		private bool CheckMyTeamExist()
		{
			var range = Entity.Model.Vision.BaseVisionRange;
			Vec3 epos = Entity.Transform.position;
			var heros = KEntityManager.Current.Heros;
			var ls = heros.GetList();
			for (int i = 0, icnt = ls.Count; i < icnt; i++)
			{
				var h = ls[i];
				var kem = h.value;

				if (kem != null && kem.Model != null && kem.Model.TeamID == Entity.Model.TeamID)
				{
					var pos = kem.Transform.position;

                    // Returns true as soon as any same-team hero lies farther than the entity's
                    // base vision range; if there is no such hero, it returns false.
                    if (Vec3.Distance(epos, pos) > range)
                    {
						return true;
                    }
				}
			}
			return false;
		}
	}
}
