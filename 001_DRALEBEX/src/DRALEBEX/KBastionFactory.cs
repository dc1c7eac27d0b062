/*
 * Builds bastion entities for the pool. It first creates the model and fills its data parts (HP,
 * vision, skills, bastion and resurgence state, talents, runes, fog-of-war), then attaches
 * transform, display, movement, animation, death, AI, hit logic and born-extra components.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	public class KBastionFactory : KBaseEntityFactory
	{
		public KBastionFactory() { }
		protected override KernalEntity Creator()
		{
			var fpe = new KernalEntity();
			fpe.SetEntityType(E_KernalEntityType.BASTION);
			// CreateModel returns the model that the data-part calls below fill in, so it must
			// come before them.
			var kem = fpe.CreateModel();
			kem.CreateConfigData();
			kem.CreateAngleInfo();
			kem.CreateFightStatus();
			kem.CreateHp();
			kem.CreateVision();
			kem.CreateCriticleInfo();
			kem.CreateSkillStatusInfo();
			kem.CreateTriggerInfo();
			kem.CreateLockTargetInfo();
			kem.CreateEntityStateInfo();
			kem.CreateBastionInfo();
			kem.CreateResurgenceInfo();
			kem.CreateFightStatus();
			kem.CreateTalent();
			kem.CreateRuneInfo();
			kem.CreateLevelPorperty();
			kem.CreateKillInfo();
			kem.CreateFowRevealerInfo();
			fpe.CreateNotifier();
			fpe.CreateTransform();
			fpe.CreateDisplayComponent();
			fpe.CreateMoveComponent();
			fpe.CreateAnimComponent();
			fpe.CreateBastionDeadComponent();
			fpe.CreateBastionAIComponent();
			fpe.CreateBastionHitLogic();
			fpe.CreateBornExtraComponent();
			fpe.CreateFoWRevealComponent();
			return fpe;
		}
	}
}
