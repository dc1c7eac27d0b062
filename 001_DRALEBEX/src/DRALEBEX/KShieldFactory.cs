/*
 * Builds shield entities with shield HP in place of normal HP, plus buff, state and hide data, a
 * transform and display; no trigger info or hit circle is created.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	public class KShieldFactory : KBaseEntityFactory
	{
		public KShieldFactory() { }
		protected override KernalEntity Creator()
		{
			KernalEntity ser = new KernalEntity();
			ser.SetEntityType(E_KernalEntityType.SHIELD);
			var kem = ser.CreateModel();
			kem.CreateShieldHp();
			kem.CreateBuffData();
			kem.CreateEntityStateInfo();
			kem.CreateHideInfo(true);
			ser.CreateTransform();
			ser.CreateDisplayComponent();
			return ser;
		}
	}
}
