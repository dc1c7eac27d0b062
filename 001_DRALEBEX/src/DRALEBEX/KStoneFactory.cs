/*
 * Builds stone entities with config, trigger info, transform and display. CreateCircleInfo gives
 * them a STONE-tagged hit circle of radius hero_bound_radius, centered on the entity.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class KStoneFactory : KBaseEntityFactory
    {
		public KStoneFactory() { }
		protected override KernalEntity Creator()
		{
			var kpos = new KernalEntity();
			kpos.SetEntityType(E_KernalEntityType.STONE);
			var kem = kpos.CreateModel();
			kem.CreateConfigData();
			kem.CreateTriggerInfo();
			kpos.CreateTransform();
			kpos.CreateDisplayComponent();
			return kpos;
		}

		public void CreateCircleInfo(KernalEntity entity)
		{
			var kem = entity.Model;
			var kci = KCircleInfo.Get();
			kci.mLogicTransform.localScale = Vec3.one;
			kci.SetEntity(entity);
			kci.SetTransform(entity.Transform);
			kci.SetTag(E_TagI.STONE);
			kci.radius = Fix.ToFix(kem.ConfigData.HeroConfig.hero_bound_radius);
			kci.center = Vec3.zero;
			// The circle is stored in TriggerInfo only and is not added to the physics dynamic
			// circle list.
			kem.TriggerInfo.mHitCircleInfo = kci;
		}
	}
}
