/*
 * Drives a player's talent widget under a given root: a level label whose text comes from the
 * promotion table's icon field, and a fill image that tracks experience. Init hides the widget and
 * shows it only when the entity's current level has a non-blank icon entry. Update, called by the
 * owner, refreshes the fill on every call and reruns the table lookup each time the level rises
 * above the last level seen.
 */
using System;
using TBL;
using UnityEngine;
using UnityEngine.UI;
using X_Promotion = TBL.X_Promotion;

namespace DRALEBEX
{
    public class PlayerTalentNote : IDisposable
    {
        public const int MAX_LEVEL = 6;

        private ViewEntity mEntity;
        private GameObject mTalentObj;
        private GameObject mTalentMaxLevenBg;
        private GameObject mTalentMaxLevelEffect;
        private Text mTalentLevel;
        private GameObject mRoot;
        private Image mTalentSlider;

        /// <summary>
        /// Last level seen by Update; it starts at 0, so the first Update with any level of 1 or
        /// more goes through OnTalentLevelUp.
        /// </summary>
        private int curLevel = 0;//当前天赋等级
        private int curFrame;//天赋帧数

        private bool mDispose;

        public PlayerTalentNote(ViewEntity gameEntity, GameObject parentTrans)
        {
            mEntity = gameEntity;
            mRoot = parentTrans;
            Init();
        }
        private void Init()
        {
            mTalentObj = mRoot.FindChildObj("Talent");
            mTalentMaxLevenBg = mRoot.FindChildObj("Talent/MaxLevelBg");
            mTalentLevel = mRoot.GetChildUIScript<Text>("Talent/LevelText");
            mTalentSlider = mRoot.GetChildUIScript<Image>("Talent/Slider");
            // The fill starts empty until the first Update.
            mTalentSlider.fillAmount = (float)LFixed.zero;
            mTalentMaxLevelEffect = mRoot.FindChildObj("Talent/ui_talent_uv");
            mTalentMaxLevelEffect.SetActive2(false);
            mTalentObj.SetActive2(false);

            X_Promotion.Data.Values conf;
            // If the current level has no table row, the widget stays hidden.
            if (X_Promotion.Data.map.TryGetValue((int)mEntity.Model.UiInfo.CurLevel, out conf))
            {
                // Trimmed first, so an icon of only whitespace counts as empty and hides the
                // widget.
                conf.icon = conf.icon.Trim();
                if (string.IsNullOrEmpty(conf.icon))
                {
                    mTalentObj.SetActive2(false);
                }
                else
                {
                    mTalentObj.SetActive2(true);
                    mTalentLevel.SetText(conf.icon);
                }
            }
        }

        public void Update()
        {
            byte Level = mEntity.Model.UiInfo.CurLevel;
            float percent = mEntity.Model.UiInfo.LeftExpPercent;

            // The fill is the complement of the remaining experience; for example a LeftExpPercent
            // of 0.3 gives a fill of 0.7.
            mTalentSlider.fillAmount = (float)LFixed.one - percent;

            // Only rises are handled; a lower level leaves curLevel and the label as they are.
            if (Level > curLevel)
            {
                curLevel = Level;
                OnTalentLevelUp();
            }

        }
        public void OnTalentLevelUp()
        {
            float currentExp = mEntity.Model.UiInfo.CurExp;
            X_Promotion.Data.Values conf;
            // Shows the label only for entity type 20 with a table row for the new level;
            // otherwise it keeps its current state.
            if (mEntity.EntityType == 20 && X_Promotion.Data.map.TryGetValue(curLevel, out conf))
            {
                mTalentObj.SetActive2(true);
                mTalentLevel.SetText(conf.icon);
            }
        }

        public void OnDestroy()
        {
        }

        /// <summary>
        /// A second call returns at once; only the level text goes through TryDispose, the other
        /// references are just dropped.
        /// </summary>
        public virtual void Dispose()
        {
            if (!mDispose) { mDispose = true; }
            else { return; }

            mEntity = null;
            mTalentObj = null;
            mTalentMaxLevenBg = null;
            mTalentMaxLevelEffect = null;
            mRoot = null;
            mTalentLevel = mTalentLevel.TryDispose();
        }
    }
}
