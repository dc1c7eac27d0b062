/*
 * Drives a reload fill image each frame from a skill's reload percentage. SetData picks the entity
 * and skill and starts the updates; Reset stops them and fills the image back to full.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class UpdateReloadProgress : MonoBehaviour,IDisposable
    {
        public Image mReloadProgressIcon;
        public bool StartReload;

        private ViewEntity mGM;
        private int mSkillId;
        private bool mDispose=false;


        void Update()
        {
            // Nothing updates until SetData has run and an image is assigned; a missing skill info
            // skips the frame.
            if (StartReload && null != mReloadProgressIcon && mGM!=null)
            {
                VSkillInfo mSkillInfo = mGM.Model.UiInfo.GetVSKillInfo(mSkillId);
                if (mSkillInfo == null)
                    return;
                // The fill is the inverse of the reload percentage; for example, a ReloadPercents
                // of 0.25 gives a fill amount of 0.75.
                mReloadProgressIcon.fillAmount = 1f-mSkillInfo.ReloadPercents;
            }
        }

        /// <summary>
        /// 设置需要更新的数据
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="skillId"></param>
        public void SetData(ViewEntity entity, int skillId) 
        {
            mGM = entity;
            mSkillId = skillId;
            StartReload = true;
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        public void Reset() 
        {
            if (mReloadProgressIcon != null)
            {
                // 1 is a full image, the state shown while no reload is being tracked.
                mReloadProgressIcon.fillAmount = 1;
            }
            StartReload = false;
        }

        public virtual void Dispose()
        {
            if (!mDispose) 
            {
                mDispose = true;
            } 
            else 
            {
                return;
            }
            mReloadProgressIcon = mReloadProgressIcon.TryDispose();
        }

        void OnDestroy()
        {
            Dispose();
        }
    }
}
