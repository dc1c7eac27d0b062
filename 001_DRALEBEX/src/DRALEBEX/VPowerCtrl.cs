/*
 * Shows a skill life bar for the entity while Model.ShowSkillLifeBar is set. When Desc has no bar,
 * Uimanager creates one, which is initialised for self or team and activated. Each frame it is fed
 * the power of shielded skills, and the bar is removed once the flag clears.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	public class VPowerCtrl : VComponent
	{
		protected override void Init()
		{
		}

		public override void OnEventRecv(EventData ed)
		{
		}

		protected override void OnDispose()
		{
			base.OnDispose();
		}

		public override void Release()
		{
			base.Release();
			Cache.VPowerCtrlPool.Put(this);
		}

		public override void Update(float t)
		{
			if (Entity.Model == null)
				return;

			ViewEntityModel data = Entity.Model;
			SkillLifeBar skillLifeBar = Entity.Desc.mSkillLifeBar;

			if (data.ShowSkillLifeBar == true)
			{
				if (skillLifeBar == null)
				{
					// Initialisation and activation run only on the frame this method creates the
					// bar.
					skillLifeBar = Uimanager.Ins.AddSkillLifeBar(Entity.Desc);

					bool isSelf = data.IsPlayer();
					bool isTeam = data.IsMyTeamate();
					skillLifeBar.InitLifeBar(isSelf, isTeam);
					skillLifeBar.SetActive(true);
				}

				//赋值技能的变化
				List<VSkillInfo> skillInfos = data.UiInfo.SkillsInfo;
				for (int size = skillInfos.Count, i = 0; i < size; ++i)
				{
					VSkillInfo theSkillInfo = skillInfos[i];
					if (skillInfos[i] == null)
						continue;
	
					// Each shielded skill overwrites the bar, so the last one in the list wins.
					if (theSkillInfo.OnShield == true)
					{
						skillLifeBar.SetData(data.SkillLifeBarPos, theSkillInfo.PowerCurrent, theSkillInfo.PowerMax);
					}
				}
			}
			else
			{
				if (skillLifeBar != null)
				{
					Uimanager.Ins.RemoveSkillLifeBar(Entity.Desc);
				}
			}
		}

		public override void FlushImmediately()
		{
		}

		public override void SetEnabled(bool val)
		{
			base.SetEnabled(val);
		}


	}
}
