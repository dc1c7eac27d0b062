/*
 * Builds boss entities for the pool. The model gets config, speed, HP, vision, defence, skill,
 * boss, resurgence, hide and fight data. The entity gets transform, movement, animation, display,
 * boss AI, boss death, born-extra and fog-of-war reveal components.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	public class KBossFactory : KBaseEntityFactory
	{
		public KBossFactory() { }
		protected override KernalEntity Creator()
		{
			KernalEntity ser = new KernalEntity();
			ser.SetEntityType(E_KernalEntityType.BOSS);
			var kem = ser.CreateModel();
			kem.CreateConfigData();
			kem.CreateAngleInfo();
			kem.CreateSpeedInfo();
			kem.CreateHp();
			kem.CreateVision();
			kem.CreateCriticleInfo();
			kem.CreatePDefenseInfo();
			kem.CreateSkillStatusInfo();
			kem.CreateBossInfo();
			kem.CreateEntityStateInfo();
			kem.CreateTriggerInfo();
			kem.CreateLockTargetInfo();
			kem.CreateResurgenceInfo();
			// Hide info is created with true here, as for heroes and shields, while skills pass
			// false.
			kem.CreateHideInfo(true);
			kem.CreateFightStatus();
			kem.CreateTalent();
			kem.CreateRuneInfo();
			kem.CreateLevelPorperty();
			kem.CreateKillInfo();
			kem.CreateFowRevealerInfo();
			ser.CreateNotifier();
			ser.CreateTransform();
			ser.CreateMoveComponent();
			ser.CreateAnimComponent();
			ser.CreateDisplayComponent();
			ser.CreateBossAIComponent();
			ser.CreateBossDeadComponent();
			ser.CreateBornExtraComponent();
			ser.CreateFoWRevealComponent();
            return ser;
		}
	}
}
