/*
 * Plays the SerisHideEffect on a given object while a player entity's UiInfo reports
 * IsInHideForSeris. The owner calls Update each frame. UpdateHideEffect starts the effect when the
 * flag turns on and stops it when it turns off, with isFlash remembering the last request so
 * UIEffectManager is called only on a change. Dispose clears both references, after which Update's
 * null check returns early.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class LifeBarSerisEffect
    {
        GameObject mObj;
        ViewEntity mEntity;

        //dispose
        bool mDispose;
        /// <summary>
        /// True between the CreateEffect and StopEffect calls for the hide effect.
        /// </summary>
        bool isFlash;

        public LifeBarSerisEffect(GameObject obj, ViewEntity entity)
        {
            mObj = obj;
            mEntity = entity;
        }

        #region public method
        public void Update()
        {
            if (mEntity != null && null != mObj)
            {
                ViewEntityModel model = mEntity.Model;
                if (model != null)
                {
                    UpdateHideEffect(model);
                }
            }
        }

        void UpdateHideEffect(ViewEntityModel model)
        {
            // Non-player entities and a missing UiInfo skip both branches entirely.
            if (model.IsPlayer() && model.UiInfo != null)
            {
                if (model.UiInfo.IsInHideForSeris)
                {
                    if (!isFlash)
                    {
                        isFlash = true;
                        UIEffectManager.Instance.CreateEffect(eUIEffectType.SerisHideEffect, mObj.transform);
                    }
                }
                else
                {
                    if (isFlash)
                    {
                        isFlash = false;
                        UIEffectManager.Instance.StopEffect(mObj.transform, eUIEffectType.SerisHideEffect);
                    }
                }
            }
        }

        #endregion

        #region IDiposable
        /// <summary>
        /// 不需要手动调用
        /// </summary>
        public void Dispose()
        {
            if (mDispose)
            {
                return;
            }
            mDispose = true;
            
            mObj = null;
            mEntity = null;
        }
        #endregion
    }
}
