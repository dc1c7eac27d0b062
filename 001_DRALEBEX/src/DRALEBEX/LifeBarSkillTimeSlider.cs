/*
 * Shows the remaining time of timed skills on one slider inside a life bar. Init finds the slider
 * child named mSkillTimeSlider and sizes mIsShow. LateUpate, called each frame, walks the entity's
 * skills and marks each one that has remaining time and show_lifebar_skilltime equal to 1, showing
 * the slider and setting it to remaining over total time. Because all skills share the one slider,
 * the last qualifying skill in list order sets the value seen. When no flag is set, Hide turns the
 * slider off and refills it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class LifeBarSkillTimeSlider : IDisposable
    {
        GameObject mLifeBar;
        ViewEntity mEntity;
        Slider mLeftTimeSlider;
        bool isShow = false;
        /// <summary>
        /// One flag per skill, sized in Init from the skill count at that time and grown in
        /// LateUpate when the skill list grows.
        /// </summary>
        List<bool> mIsShow = new List<bool>();
        //dispose
        bool mDispose;

        public LifeBarSkillTimeSlider() { }
        public void Init(GameObject lifeBarObj, ViewEntity entity)
        {
            mLifeBar = lifeBarObj;
            mEntity = entity;
            // Hide and LateUpate use this slider, so Init must run before them.
            mLeftTimeSlider = mLifeBar.GetChildUIScript<Slider>("mSkillTimeSlider");
            //初始化数字
            if (mEntity == null || mEntity.Model == null) { return; }
            List<VSkillInfo> skillInfo = mEntity.Model.UiInfo.SkillsInfo;
            for (int i = 0, count = skillInfo.Count; i < count; i++)
            {
                mIsShow.Add(false);
            }
        }

        #region public method

        public void Hide()
        {
            mLeftTimeSlider.gameObject.SetActive2(false);
            // Reset to full so a later show does not start from a stale value.
            mLeftTimeSlider.value = 1.0f;
        }

        public void LateUpate()
        {
            if (mEntity == null || mEntity.Model == null) { return; }
            List<VSkillInfo> skillInfo = mEntity.Model.UiInfo.SkillsInfo;
            // Entries are only ever added, so mIsShow can be longer than the skill list.
            while (mIsShow.Count < skillInfo.Count) { mIsShow.Add(false); }
            for (int i = 0, count = skillInfo.Count; i < count; i++)
            {
                VSkillInfo info = skillInfo[i];
                if (info == null) { continue; }
                float current = info.RemainSkillTime;
                TBL.X_Skill.Data.Values skillCfg;
                // A null skill, or one missing from the table, leaves its flag as it was on the
                // previous frame.
                if (!TBL.X_Skill.Data.map.TryGetValue(info.SkillID, out skillCfg)) { continue; }

                if (current > 0 && skillCfg.show_lifebar_skilltime == 1)
                {
                    if (!mLeftTimeSlider.gameObject.activeSelf) { mLeftTimeSlider.gameObject.SetActive2(true); }
                    mIsShow[i] = true;
                    if (info.TotalSkillTime > 0)
                    {
                        // For 3 seconds left of 12 the slider reads 0.25.
                        float value = (current / info.TotalSkillTime);
                        mLeftTimeSlider.value = value;
                    }
                    else
                    {
                        // A total of zero or less shows an empty slider instead of dividing.
                        mLeftTimeSlider.value = 0.0f;
                    }
                }
                else
                {
                    mIsShow[i] = false;
                }
            }
            isShow = false;
            for (int i = 0, count = mIsShow.Count; i < count; i++)
            {
                if (mIsShow[i] == true) { isShow = true; }
            }
            if (!isShow)
            {
                Hide();
            }

        }
        #endregion

        #region IDiposable

        /// <summary>
        /// 不需要手动调用
        /// </summary>
        public virtual void Dispose()
        {
            if (mDispose){ return; }
            mDispose = true;
            
            mLifeBar = null;
            mLeftTimeSlider = mLeftTimeSlider.TryDispose();
            isShow = false;
        }
        #endregion
    }
}
