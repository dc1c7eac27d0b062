/*
 * Drives low-health and recovery screen effects and a heartbeat sound from the player's health
 * ratio. The owner calls Update each frame, and ObserveHp divides CurHp by MaxHp minus ArmorVal to
 * pick one of three cases: low, recovering out of combat, or neither. mCurEffectType remembers the
 * current case so effects are created or stopped only when the case changes. The sound starts on
 * entering low and stops on entering recovering. Nothing happens while VMConfig.GuideRecoverOffWar
 * is set or for non-player entities.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class ShowHpNoteEffect
    {
        /// <summary>
        /// Values stored in mCurEffectType; NONE means neither effect is running.
        /// </summary>
        class HpEffectType
        {
            public const int NONE = -1;
            public const int ADDHP = 0;
            public const int LOWHP = 1;
        }

        GameObject mObj;
        ViewEntity mEntity;
        MAudio mXinTiaoAudioInfo;

        bool isInEffect;
        int mCurEffectType = HpEffectType.NONE;

        //dispose
        bool mDispose;

        const float mLowEffectHp = 0.2f;

        public ShowHpNoteEffect(GameObject obj, ViewEntity entity)
        {
            mObj = obj;
            mEntity = entity;
        }

        #region public method
        public void Update()
        {
            if (mEntity != null && null != mObj)
            {
                ObserveHp();
            }
        }

        void ObserveHp()
        {
            if (mEntity == null) { return; }
            ViewEntityModel model = mEntity.Model;
            if (model == null) { return; }
            // 引导修炼阶段不弹回血特效
            if (VMConfig.GuideRecoverOffWar) { return; }
            if (model.IsPlayer())
            {
                HeroUiInfo heroInfo = model.UiInfo;
                float curHp = heroInfo.CurHp;
                // Armor is taken out of the maximum: 150 current, 1000 max and 200 armor give 150
                // / 800 = 0.1875, which is low.
                float maxHp = heroInfo.MaxHp - heroInfo.ArmorVal;
                float percent = (curHp / maxHp);
                // The Epsilon bound keeps zero health out of the low case, so it falls to the last
                // branch.
                if (percent <= mLowEffectHp && percent > float.Epsilon)
                {
                    ShowLittleHpNote();
                }
                else if (percent > mLowEffectHp && percent < 1.0f && !model.IsFightStatus)
                {
                    // Reached above 0.2 and below full when not fighting, e.g. 0.5 out of combat;
                    // at 0.5 in combat, or at full or zero health, the last branch clears both
                    // effects instead.
                    HideLittleNpNote();
                }
                else
                {
                    // Already clear, so the StopEffect calls are not repeated every frame.
                    if (mCurEffectType == HpEffectType.NONE) { return; }
                    mCurEffectType = HpEffectType.NONE;
                    UIEffectManager.Instance.StopEffect(mObj.transform, eUIEffectType.PanelBattleAddHpEffect);
                    UIEffectManager.Instance.StopEffect(mObj.transform, eUIEffectType.PanelBattleLowHpEffect);
                }
            }
        }

        void ShowLittleHpNote()
        {
            if (mCurEffectType == HpEffectType.LOWHP)
            {
                return;
            }
            // The heartbeat sound starts once per low-health entry; the reference is cleared after
            // Stop, so it starts again on a later low-health entry.
            if (mXinTiaoAudioInfo == null)
            {
                mXinTiaoAudioInfo = MAudioManager.Instance.Play(300061, GameLogic.Instance.transform);
            }
            mCurEffectType = HpEffectType.LOWHP;
            UIEffectManager.Instance.CreateEffect(eUIEffectType.PanelBattleLowHpEffect, mObj.transform);
            UIEffectManager.Instance.StopEffect(mObj.transform, eUIEffectType.PanelBattleAddHpEffect);
        }

        void HideLittleNpNote()
        {
            if (mXinTiaoAudioInfo != null)
            {
                mXinTiaoAudioInfo.Stop();
                mXinTiaoAudioInfo = null;
            }
            if (mCurEffectType == HpEffectType.ADDHP)
            {
                return;
            }
            mCurEffectType = HpEffectType.ADDHP;
            UIEffectManager.Instance.CreateEffect(eUIEffectType.PanelBattleAddHpEffect, mObj.transform);
            UIEffectManager.Instance.StopEffect(mObj.transform, eUIEffectType.PanelBattleLowHpEffect);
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
            mXinTiaoAudioInfo = null;
        }
        #endregion
    }
}
