/*
 * Builds power-point entities with HP, vision, buff, fight and offensive data, plus a transform,
 * display and death component. CreateCircleInfo gives them an ENTITY-tagged hit circle that is
 * registered with physics.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class KPowerPointFactory : KBaseEntityFactory
    {
		public KPowerPointFactory() { }
		protected override KernalEntity Creator()
		{
			var kpos = new KernalEntity();
			kpos.SetEntityType(E_KernalEntityType.POWERPOINT);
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
			kpos.CreatePowerPointDeadComponent();
			return kpos;
		}

		public void CreateCircleInfo(KernalEntity entity)
		{
			var kem = entity.Model;
			var kci = KCircleInfo.Get();
			// Scale one and a zero center put the circle on the entity's origin, with radius
			// hero_bound_radius.
			kci.mLogicTransform.localScale = Vec3.one;
			kci.SetEntity(entity);
			kci.SetTransform(entity.Transform);
			kci.SetTag(E_TagI.ENTITY);
			kci.radius = Fix.ToFix(kem.ConfigData.HeroConfig.hero_bound_radius);
			kci.center = Vec3.zero;
			kem.TriggerInfo.mHitCircleInfo = kci;
			// The circle is added to the physics dynamic circle list only once; the IndexOf test
			// stops a repeat call from adding it twice.
			var ls = KernalCache.Instance.Phys.mDynamicCircleItems;
			if (ls.IndexOf(kci) < 0)
			{
				ls.Add(kci);
			}
		}
	}
}
