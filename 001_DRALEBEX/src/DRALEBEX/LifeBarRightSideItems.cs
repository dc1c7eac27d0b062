/*
 * Shows a skill's stored power as a row of images, one enabled sprite per full charge. Init keeps
 * the SkillsInfo index found by the controller. For player entities only, UpdateSelf reads that
 * skill's PowerCurrent divided by PowerCost, and SetValue marks that many images from the start of
 * mAllImages as enabled and the rest as disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class LifeBarRightSideItems : LifeBarRightSideBase
    {
        public Image[] mAllImages;
        public UnityEngine.Sprite mEnabledSprite;
        public UnityEngine.Sprite mDisabledSprite;

        bool mDisposed;
        int mSkillIndex = -1;

        public LifeBarRightSideItems()
        {

        }

        void SetValue(int value)
        {
            if (mAllImages == null)
            {
                return;
            }
            for (int i = 0, length = mAllImages.Length; i < length; i++)
            {
                Image image = mAllImages[i];
                if (image == null)
                {
                    continue;
                }
                // With four images and value 2, images 0 and 1 get mEnabledSprite and images 2 and
                // 3 get mDisabledSprite; a value of 0 or below disables all of them.
                image.sprite = i < value ? mEnabledSprite : mDisabledSprite;
            }
        }

        #region implement of abstract methods
        public override void Init(ViewEntity entity, int skillIndex)
        {
            mSkillIndex = skillIndex;
        }

        public override void UpdateSelf(ViewEntity entity)
        {
            if (mSkillIndex < 0) //没有技能
            {
                return;
            }
            //其他人类型的
            if (!entity.Model.IsPlayer())
            {
                return;
            }
            List<VSkillInfo> skillInfo = entity.Model.UiInfo.SkillsInfo;
            // The list can be shorter than when Init ran, so the stored index is range-checked
            // each time.
            if (mSkillIndex >= skillInfo.Count)
            {
                return;
            }
            VSkillInfo powerSkill = skillInfo[mSkillIndex];
            if (powerSkill == null)
            {
                return;
            }

            // The cast truncates, so 250 current and 100 cost give 2.
            SetValue((int)(powerSkill.PowerCurrent / powerSkill.PowerCost));
        }

        #endregion

        #region IDisposable
        public override void Dispose()
        {
            if (mDisposed) { return; }
            mDisposed = true;
            mAllImages = mAllImages.TryDispose();
            mEnabledSprite = mEnabledSprite.TryDispose();
            mDisabledSprite = mDisabledSprite.TryDispose();
        }
        #endregion
    }
}
