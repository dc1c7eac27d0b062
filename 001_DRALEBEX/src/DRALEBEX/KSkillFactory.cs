/*
 * Builds skill entities: transform, display and attach data are created before the model, and the
 * model only gets hide info created with false.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	public class KSkillFactory : KBaseEntityFactory
	{
		public KSkillFactory() { }
		protected override KernalEntity Creator()
		{
			KernalEntity hsfpe = new KernalEntity();
			hsfpe.SetEntityType(E_KernalEntityType.SKILL);
			hsfpe.CreateTransform();
			hsfpe.CreateDisplayComponent();
			hsfpe.CreateAttachData();
			var kem = hsfpe.CreateModel();
			kem.CreateHideInfo(false);
			return hsfpe;
		}
	}
}
