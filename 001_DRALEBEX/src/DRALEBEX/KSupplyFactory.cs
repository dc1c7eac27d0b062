/*
 * Builds supply entities with combat-style data (HP, vision, buff, fight, offensive) and death,
 * AI, bastion hit logic and born-extra components. CreateCircleInfo gives each one an
 * ENTITY-tagged hit circle that is registered with physics.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class KSupplyFactory : KBaseEntityFactory
    {
		public KSupplyFactory() { }
		protected override KernalEntity Creator()
		{
			var kpos = new KernalEntity();
			kpos.SetEntityType(E_KernalEntityType.SUPPLY);
			var kem = kpos.CreateModel();
			kem.CreateConfigData();
			kem.CreateHp();
			kem.CreateTriggerInfo();
			kem.CreateVision();
			kem.CreateAngleInfo();
			kem.CreateBuffData();
			kem.CreateEntityStateInfo();
			kem.CreateResurgenceInfo();
			kem.CreateFightStatus();
			kem.CreateTalent();
			kem.CreateRuneInfo();
			kem.CreateLevelPorperty();
			kem.CreateKillInfo();
			kem.CreateOffensiveData();
			kpos.CreateTransform();
			kpos.CreateDisplayComponent();
			kpos.CreateSupplyDeadComponent();
			kpos.CreateSupplyAIComponent();
			// Supplies reuse KBastionHitLogic, so they raise the same cooldown-limited hit event
			// as bastions.
			kpos.CreateBastionHitLogic();
			kpos.CreateBornExtraComponent();
			return kpos;
		}

		public void CreateCircleInfo(KernalEntity entity)
		{
			var kem = entity.Model;
			var kci = KCircleInfo.Get();
			kci.mLogicTransform.localScale = Vec3.one;
			kci.SetEntity(entity);
			kci.SetTransform(entity.Transform);
			// The ENTITY tag is set only on an untagged circle, so a circle from KCircleInfo.Get
			// that already carries a tag keeps it.
			if (kci.Tag == E_TagI.UNTAGGED)
			{
				kci.SetTag(E_TagI.ENTITY);
			}
			kci.radius = Fix.ToFix(kem.ConfigData.HeroConfig.hero_bound_radius);
			kci.center = Vec3.zero;
			kem.TriggerInfo.mHitCircleInfo = kci;
			// The circle is added to the dynamic list only once; the IndexOf test skips the add
			// when a repeat call finds it already there.
			var ls = KernalCache.Instance.Phys.mDynamicCircleItems;
			if (ls.IndexOf(kci) < 0)
			{
				ls.Add(kci);
			}
		}
	}
}
