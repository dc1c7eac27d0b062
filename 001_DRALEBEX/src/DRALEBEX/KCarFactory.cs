/*
 * Builds car entities for the pool with config, car data, state, trigger, angle and fog-of-war
 * info, plus a transform, display, car AI and fog-of-war reveal component; no HP or movement
 * component is created.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	public class KCarFactory : KBaseEntityFactory
    {
		public KCarFactory() { }
		protected override KernalEntity Creator()
		{
			KernalEntity kpos = new KernalEntity();
			kpos.SetEntityType(E_KernalEntityType.CAR);
			var kem = kpos.CreateModel();
			kem.CreateConfigData();
			kem.CreateCarData();
            kem.CreateEntityStateInfo();
			kem.CreateTriggerInfo();
			kem.CreateAngleInfo();
			kem.CreateFowRevealerInfo();
			kpos.CreateTransform();
			kpos.CreateDisplayComponent();
			kpos.CreateCarAIComponent();
            kpos.CreateFoWRevealComponent();
			return kpos;
		}
	}
}
