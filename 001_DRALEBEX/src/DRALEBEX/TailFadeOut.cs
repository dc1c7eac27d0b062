/*
 * Fades a material and its particle systems out over a set time. Start attaches the material and
 * the timing. Each Tick advances elapsed time and lowers alpha and particle limits in proportion.
 * Reset restores the material's colour and detaches it.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class TailFadeOut
    {
        public MaterialInfo mMatInfo;
        public double mFadeoutTime;
        public double mElapsedTime;
        public double mAlpha = 1;

        public TailFadeOut() { }

        public void Start(MaterialInfo matInfo, double fadeoutTime)
        {
            this.mMatInfo = matInfo;
            this.mFadeoutTime = fadeoutTime;
            this.mElapsedTime = 0;
            this.mAlpha = 1f;
        }

        /// <summary>
        /// Does nothing before Start or after Reset, since both leave no material attached.
        /// </summary>
        public void Tick(float t)
        {
            if (null == this.mMatInfo)
            {
                return;
            }

            this.mElapsedTime += t;

            // Alpha falls linearly and is clamped at 0. Example: with a fade time of 2, ticks
            // summing 0.5 give 0.75, and a particle limit of 7 becomes (int)5.25 = 5.
            double frac = 1f - this.mElapsedTime / this.mFadeoutTime;

            if (frac < 0)
            {
                frac = 0;
            }

            this.mAlpha = frac;

            this.mMatInfo.SetAlpha(this.mAlpha);

            if (mMatInfo.mParticles != null && mMatInfo.mParticles.Length > 0)
            {
                for (int i = 0; i < mMatInfo.mParticles.Length; ++i)
                {
                    ParticleSystem particle = mMatInfo.mParticles[i];
                    if (null == particle)
                    {
                        continue;
                    }
                    // mMaxParticlesCount is read at the same index as mParticles, so it needs an
                    // entry for each particle system.
                    int maxParticles = mMatInfo.mMaxParticlesCount[i];
                    int thisMax = (int)((float)(maxParticles) * frac);
                    particle.maxParticles = thisMax;
                }
            }
        }

        public void Reset()
        {
            if (null != this.mMatInfo)
            {
                this.mMatInfo.ResetColor();
                this.mMatInfo = null;
            }

                this.mElapsedTime = 0;
                this.mAlpha = 1f;

        }
    }
}
