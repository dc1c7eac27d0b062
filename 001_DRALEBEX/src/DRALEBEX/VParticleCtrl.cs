/*
 * Scales the start lifetime of an entity's particle systems by Model.ParticleSize percent, but
 * only while EditParticleSize is set. The first system's lifetime is captured once as the base,
 * and every system receives the scaled base. Release restores that base on every system before
 * pooling.
 */
using UnityEngine;

namespace DRALEBEX
{
	public class VParticleCtrl : VComponent
	{
		private ParticleSystem[] mVecParticles;
		private float mFlameSize;
		private bool mParticleDataReady;

		protected override void OnDispose()
		{
			base.OnDispose();
			mVecParticles = null;
		}

		public override void Release()
		{
			base.Release();
			if (mVecParticles != null)
			{
				for (int i = 0, iEnd = mVecParticles.Length; i < iEnd; ++i)
				{
					// Restores the captured base lifetime so a reused object starts unscaled.
					mVecParticles[i].startLifetime = mFlameSize;

				}
			}

			mVecParticles = null;
			mParticleDataReady = false;
			Cache.VParticleCtrlPool.Put(this);
		}

		public override void SetEnabled(bool val)
		{
			base.SetEnabled(val);

		}

		public override void Update(float t)
		{
			base.Update(t);
			if (!Enabled)
				return;

			if (mDisposed)
				return;

			if (null == Entity.mGameObject)
				return;

			if (Entity.Model == null)
				return;

			if (Entity.Model.EditParticleSize == false)
				return;
			ViewEntityModel pbModel = Entity.Model;
			if (mVecParticles == null)
			{
				if (!InitParticleData())
				{
					return;
				}
			}

			if (!mParticleDataReady)
				return;

			// Example: base 2.0 with ParticleSize 150 gives 3.0 on every system.
			float fCurSize = this.mFlameSize * ((float)pbModel.ParticleSize / 100f);
			for (int i = 0, iEnd = mVecParticles.Length; i < iEnd; ++i)
			{
				ParticleSystem particle = mVecParticles[i];
				particle.startLifetime = fCurSize;
			}
		}

		private bool InitParticleData()
		{
			DescInfo info = DescInfo.GetDescInfo(Entity.mGameObject);
			if (null == info)
				return false;

			mVecParticles = info.GetParticleSystems();
			// An empty array stays assigned, so initialisation is not retried. mParticleDataReady
			// remains false and Update returns early.
			if (mVecParticles.Length == 0)
			{
				return false;
			}

			mFlameSize = mVecParticles[0].startLifetime;
			mParticleDataReady = true;
			return true;
		}
	}
}
