/*
 * Builds hero entities for the pool with the widest set of parts among these factories. Besides
 * combat, HP and resurgence data, the model gets experience, summon, buff, cure, card, gem stone,
 * promotion and AI info. The entity also gets a network component, hero born and death components,
 * and a command queue, none of which any other factory here adds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	public class KHeroFactory : KBaseEntityFactory
	{
		public KHeroFactory() { }
		protected override KernalEntity Creator()
		{
			KernalEntity hfpe = new KernalEntity();
			hfpe.SetEntityType(E_KernalEntityType.HERO);
			var kem = hfpe.CreateModel();
			kem.CreateAngleInfo();
			kem.CreateDpsInfo();
			kem.CreateFightStatus();
			kem.CreateHp();
			kem.CreateResurgenceInfo();
			kem.CreateConfigData();
			kem.CreateTriggerInfo();
			kem.CreateSkillStatusInfo();
			// Heroes start with hide info created as true, the same as bosses and shields.
			kem.CreateHideInfo(true);
			kem.CreateExpInfo();
			kem.CreateKillInfo();
			kem.CreateLevelPorperty();
			kem.CreateSpeedInfo();
			kem.CreateCriticleInfo();
			kem.CreateSummonInfo();
			kem.CreatePDefenseInfo();
			kem.CreateTalent();
			kem.CreateBuffData();
			kem.CreateVision();
			kem.CreateOffensiveData();
			kem.CreateCureInfo();
			kem.CreateCardInfo();
			kem.CreateBattleEffecsInfo();
			kem.CreateRuneInfo();
			kem.CreateEntityStateInfo();
			kem.CreateLockTargetInfo();
			kem.CreateAIInfo();
			kem.CreatePromotionInfo();
			kem.CreateGemStoneInfo();
			kem.CreateFowRevealerInfo();
			hfpe.CreateNotifier();
            hfpe.CreateTransform();
			hfpe.CreateAnimComponent();
			hfpe.CreateMoveComponent();
			hfpe.CreateDisplayComponent();
			hfpe.CreateNetworkComponent();
			hfpe.CreateHeroAIComponent();
			hfpe.CreateHeroBornComponent();
			hfpe.CreateHeroDeadComponent();
			hfpe.CreateFoWRevealComponent();
			hfpe.CreateCmdQueue();
			return hfpe;
		}
	}
}
