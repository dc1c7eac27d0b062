/*
 * Base class for pooled entity factories. Subclasses build new entities in Creator, Make hands out
 * a pooled one with a fresh ID each time, and Put resets an entity before returning it to the
 * pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	public abstract class KBaseEntityFactory : IKernalEntityFactory
	{
		protected abstract KernalEntity Creator();

		protected XPool<KernalEntity> Pool;
		public KBaseEntityFactory()
		{
			Pool = new XPool<KernalEntity>(Creator);
		}

		public virtual KernalEntity Make()
		{
			KernalEntity fpe = Pool.Get();
			fpe.Model.SetID(KernalCache.Instance.IDGenerator.Get());
			return fpe;
		}

		public virtual void Put(KernalEntity entity)
		{
			entity.Reset();
			Pool.Put(entity);
		}
	}
}
