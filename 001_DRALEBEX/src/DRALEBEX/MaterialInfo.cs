/*
 * Records an effect's original look at Start so it can be faded and silenced and later restored.
 * It keeps each renderer's material and its _TintColor, and each particle system's maxParticles,
 * in arrays indexed like mRenderer and mParticles. SetAlpha and StopParticleSystem change those
 * values; ResetColor and ResetPS write the cached ones back.
 */
using UnityEngine;

namespace DRALEBEX
{
	public class MaterialInfo : MonoBehaviour
	{
		public Renderer[] mRenderer;

		public ParticleSystem[] mParticles;

		public int[] mMaxParticlesCount;
		
		public Material[] mMaterials;

		public Color[] mColors;

		void Start()
		{
			//材质
			if(mRenderer != null)
			{
				mMaterials = new Material[mRenderer.Length];

				for(int i = 0; i < mMaterials.Length; i++)
				{
					if(null != mRenderer[i])
					{
						// Renderer.material gives this renderer its own material instance, so
						// colour changes here do not touch the shared asset.
						mMaterials[i] = mRenderer[i].material;
					}
				}
			}

			if(mMaterials != null && mMaterials.Length > 0)
			{
				// Colours line up with materials by index; a null renderer leaves a null material
				// here, which is skipped.
				mColors = new Color[mMaterials.Length];
				
				for(int i = 0; i < mMaterials.Length; i++)
				{
					Material mater = mMaterials[i];

					if(null == mater)
					{
						continue;
					}

					mColors[i] = mater.GetColor("_TintColor");
				}
			}

			//粒子系统
			if(mParticles != null)
			{
				mMaxParticlesCount = new int[mParticles.Length];

				for(int i=0; i < mMaxParticlesCount.Length; i++)
				{
					if(null == mParticles[i])
					{
						continue;
					}

					// The original limit is kept so ResetPS and ResetColor can undo
					// StopParticleSystem.
					mMaxParticlesCount[i] = mParticles[i].maxParticles;
				}
			}
		}

		public void StopParticleSystem()
		{
			if(mParticles != null)
			{
				for(int i=0; i < mParticles.Length; i++)
				{
					if(null == mParticles[i])
					{
						continue;
					}

					// A limit of zero stops the system showing particles, while mMaxParticlesCount
					// keeps the original for restoring.
					mParticles[i].maxParticles = 0;
				}
			}
		}

		public void SetAlpha(double a)
		{
			if(mRenderer != null)
			{
				for(int i = 0 , max = mRenderer.Length; i < max; i ++)
				{
					Renderer r = mRenderer[i];
					
					// Needs Start to have built mColors with an entry for each renderer; the
					// cached RGB is kept and only alpha changes.
					var  color = mColors[i];
					
					color.a = (float)a;
					
					r.ChangeColor("_TintColor",color);
				}
			}
		}

		public void ResetPS()
		{
			if(mParticles != null && mMaxParticlesCount != null)
			{
				for(int i=0; i < mMaxParticlesCount.Length; i++)
				{
					int tComp = mMaxParticlesCount[i];
					
					if(null == mParticles[i])
					{
						continue;
					}

					mParticles[i].maxParticles = tComp;
				}
			}
		}

		public void ResetColor()
		{
			if(mMaterials != null)
			{
				for(int i=0; i < mMaterials.Length; i++)
				{
					Material tMaterial = mMaterials[i];
					
					if(null == tMaterial)
					{
						continue;
					}

					// Writes _TintColor, the property SetAlpha changes.
					tMaterial.SetColor("_TintColor", mColors[i]);
				}
			}

			// Particle limits are restored only when both arrays have the same length.
			if(mParticles != null && mParticles.Length == mMaxParticlesCount.Length)
			{
				for(int i=0; i < mParticles.Length; i++)
				{
					if(null == mParticles[i])
					{
						continue;
					}
					
					mParticles[i].maxParticles = mMaxParticlesCount[i];
				}
			}
		}
	}
}
