/*
 * Builds minimal power-pack entities (config, trigger info, transform and display).
 * CreateCircleInfo then gives an entity a STONE-tagged hit circle sized by hero_bound_radius.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class KPowerPackFactory : KBaseEntityFactory
    {
		public KPowerPackFactory() { }
		protected override KernalEntity Creator()
		{
			var fpe = new KernalEntity();
			fpe.SetEntityType(E_KernalEntityType.POWERPACK);
			var kem = fpe.CreateModel();
			// The base Make overwrites this ID, because it assigns a fresh one whenever an entity
			// is handed out.
			kem.SetID(KernalCache.Instance.IDGenerator.Get());
			kem.CreateConfigData();
			kem.CreateTriggerInfo();
			fpe.CreateTransform();
			fpe.CreateDisplayComponent();
			return fpe;
		}

		/// <summary>
		/// Relies on the ConfigData and TriggerInfo built in Creator. This circle is not added to
		/// the physics dynamic circle list.
		/// </summary>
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
			kem.TriggerInfo.mHitCircleInfo = kci;
		}
	}
}
