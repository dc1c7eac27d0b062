/*
 * Pulses a red hurt tint on an entity's renderers through the _HurtColor material property.
 * EnableEffect stores the entity and arms the pulse, UpdateHurtEffect advances it from the frame
 * time it is fed, and DisableEffect sets the property back to black.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{


    public class RedEffect
    {
        private ViewEntity entity;
        public bool isTrigger;
        /// <summary>
        /// Counts down from HurtEffectTime and is never left at zero by UpdateHurtEffect, so the
        /// pulse repeats until it is disabled.
        /// </summary>
        private float mHurtEffectTimer = 0;
        private const string HurtColor = "_HurtColor";
        /// <summary>
        /// Length of one pulse in seconds.
        /// </summary>
        private float HurtEffectTime = 0.2f;
        private Color HurtEffectColor = Color.red;
        public RedEffect()
        {
        }
        public void Init()
        {
            mHurtEffectTimer = HurtEffectTime;
        }



        /// <summary>
        /// Restarts the countdown, so triggering again while already active begins a fresh pulse.
        /// </summary>
        public void EnableEffect(ViewEntity entity)
        {
            mHurtEffectTimer = HurtEffectTime;
            this.entity = entity;
            isTrigger = true;
        }

        /// <summary>
        /// Needs EnableEffect to have set the entity; it resets the color before clearing the flag.
        /// </summary>
        public void DisableEffect()
        {
            ResetHurtEffect(entity.mGameObject);
            isTrigger = false;
        }
        /// <summary>
        /// Sets black on the root renderer and on every renderer found in children; this runs only
        /// while the timer is above zero.
        /// </summary>
        private void ResetHurtEffect(GameObject go)
        {
            if (mHurtEffectTimer > 0)
            {
                Renderer render = go.GetComponent<Renderer>();
                if (null != render)
                {
                    render.ChangeColor(HurtColor, Color.black);
                }
                Renderer[] renders = go.GetComponentsInChildren<Renderer>();
                for (int i = 0, len = renders.Length; i < len; i++)
                {
                    render = renders[i];
                    if (null == render) continue;
                    render.ChangeColor(HurtColor, Color.black);
                }
            }
        }




        /// <summary>
        /// Maps the timer into a triangle wave that rises from 0 at the start to 1 halfway and back
        /// toward 0. For example, with t = 0.05 from 0.2 the timer becomes 0.15, giving 1 - |0.15 /
        /// 0.2 * 2 - 1| = 0.5.
        /// </summary>
        public void UpdateHurtEffect(float t)
        {
            if (isTrigger && mHurtEffectTimer > 0)
            {
                if (mHurtEffectTimer > t)
                {
                    mHurtEffectTimer -= t;
                }
                else
                {
                    mHurtEffectTimer = 0;
                }
                // When the countdown runs out it restarts at the full time, which gives a value of
                // 0 for that frame.
                if (mHurtEffectTimer == 0)
                {
                    mHurtEffectTimer = HurtEffectTime;
                }
                SetHurtEffectValue(1f - Mathf.Abs(mHurtEffectTimer / HurtEffectTime * 2 - 1));
            }
        }
        /// <summary>
        /// Blends from black to red by value and applies the color to the renderer list from the
        /// entity description, skipping null entries.
        /// </summary>
        private void SetHurtEffectValue(float value)
        {
            Color color = Color.Lerp(Color.black, HurtEffectColor, value);
            List<Renderer> renders = entity.Desc.GetRenderers();
            for (int i = 0, len = renders.Count; i < len; i++)
            {
                var render = renders[i];
                if (null == render) continue;
                render.ChangeColor(HurtColor, color);
            }
        }

    }
}
