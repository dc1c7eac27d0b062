/*
 * Editor data for a charge action: the animation, effects and attach points before the charge,
 * during it and on hit, a maximum distance (typed or chosen through an E_Skill_Range value), a
 * speed per 1/16 second, and buffs plus card-effect buffs applied to those hit. OnSave clears
 * mSkillRes after the base save and then refills it. It parses HitBuff into HitBuffList and adds
 * each buff's atr_effect from the X_Buff table, parses HitCardBuffEffect into HitBuffCardEffectIDL
 * and adds the atr_effect of each card effect's add_buff, and finally adds the three phase
 * effects.
 */
using System;
using System.Collections.Generic;
using TBL;
using UnityEngine;
using X_Buff = TBL.X_Buff;
using X_CardEffect = TBL.X_CardEffect;


/// <summary>
/// 冲击技能原子动作
/// </summary>
namespace DRALEBEX.Fernado
{
    [Serializable()]
    public class ImpactActionInfo : EditorInfo
    {
        public ImpactActionInfo()
        {
            mId = E_SkillAction.Impact_Skill_Action;
            ActionName = string.Empty;
            Effect = string.Empty;
            EffectAttachPoint = E_AttachPoint.BODY_3;
            FrontEffectAttachPoint = E_AttachPoint.BODY_2;
            ImpactHitEffect = string.Empty;
            IHitEffectAttachPoint = E_AttachPoint.BODY_2;
            // The defaults are a reach of 10 and a speed of LFixed._01 per 1/16 second, in the
            // units the labels give.
            MaxImpactRange = Fix.ToFix(10);
            ImpactSpeed = LFixed._01;
            HitBuffList = new List<int>();
            HitBuff = string.Empty;
            HitCardBuffEffect = string.Empty;
            FrontEffect = string.Empty;
            HitBuffCardEffectIDL = new List<int>();
            ImpactRangeGetValue = E_Skill_Range.NONE;
        }

        /// <summary>
        /// Rebuilt from HitBuff on save; an empty HitBuff leaves it empty.
        /// </summary>
        public List<int> HitBuffList { get; set; }

        /// <summary>
        /// 释放技能阶段的动作名称
        /// </summary>
        [Action("冲击动作名称", "artist", "ActionName", EditType: E_EditType.ANIMATION)]
        public string ActionName { get; set; }

        [Action("冲击前阶段挂载特效", "artist", "FrontEffect", EditType: E_EditType.EFFECT)]
        public string FrontEffect { get; set; }
        [Action("冲击前阶段载点", "artist", "FrontEffectAttachPoint", EditType: E_EditType.ENUM)]
        public E_AttachPoint FrontEffectAttachPoint { get; set; }

        /// <summary>
        /// 释放技能阶段挂载的特效名称
        /// </summary>
        [Action("冲击阶段挂载特效", "artist", "Effect", EditType: E_EditType.EFFECT)]
        public string Effect { get; set; }
        [Action("冲击阶段载点", "artist", "EffectAttachPoint", EditType: E_EditType.ENUM)]
        public E_AttachPoint EffectAttachPoint { get; set; }

        /// <summary>
        /// 攻击到人时挂载的特效名称
        /// </summary>
        [Action("冲击受击挂载特效", "artist", "ImpactHitEffect", EditType: E_EditType.EFFECT)]
        public string ImpactHitEffect { get; set; }
        [Action("冲击受击挂载点", "artist", "IHitEffectAttachPoint", EditType: E_EditType.ENUM)]
        public E_AttachPoint IHitEffectAttachPoint { get; set; }

        /// <summary>
        /// 冲击的最远距离
        /// </summary>
        [Action("冲击攻击距离(米)", "designer", "MaxImpactRange", EditType:E_EditType.INPUT)]
        public LFixed MaxImpactRange { get; set; }

        /// <summary>
        /// 最远距离的取值字段
        /// 0:从输入数据取值
        /// 1:从X_Skill表取值
        /// 格式同:技能多重攻击检测范围不定参数取值字段
        /// </summary>
        [Action("冲击攻击距离取值字段", "designer", "ImpactRangeGetValue", EditType: E_EditType.ENUM)]
        public E_Skill_Range ImpactRangeGetValue { get; set; }

        /// <summary>
        /// 冲击的速度
        /// </summary>
        [Action("冲击速度1/16秒(米)", "designer", "ImpactSpeed", EditType:E_EditType.INPUT)]
        public LFixed ImpactSpeed { get; set; }

        /// <summary>
        /// 受击者身上要挂载的BUFF
        /// </summary>
        [Action("被击者受击BUFF", "designer", "HitBuff", EditType: E_EditType.INPUT)]
        public string HitBuff { get; set; }

        /// <summary>
        /// 受击者身上要挂载的卡牌效果BUFF
        /// </summary>
        [Action("被击者受击卡牌效果BUFF", "designer", "HitCardBuffEffect", EditType: E_EditType.INPUT)]
        public string HitCardBuffEffect { get; set; }

        /// <summary>
        /// Like HitBuffList it has no Action attribute and is rebuilt only by OnSave, here from
        /// HitCardBuffEffect.
        /// </summary>
        public List<int> HitBuffCardEffectIDL { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            // Clearing here drops whatever mSkillRes held, including anything base.OnSave just
            // added, so after saving the list holds only the resources added below.
            this.mSkillRes.Clear();
            if (this.HitBuffList == null)
            {
                this.HitBuffList = new List<int>();
            }
            else
            {
                this.HitBuffList.Clear();
            }
            if (this.HitBuff.Filled())
            {
                // Each piece is parsed without a check; int.Parse throws FormatException on an
                // empty or non-numeric piece, so "3,,4" stops the save once 3 has been added. "3,
                // 4" still parses, because surrounding spaces are accepted.
                string[] strList = HitBuff.Split(',');
                int length = strList.Length;
                for (int i = 0; i < length; i++)
                {
                    string str = strList[i];
                    int id = int.Parse(str);
                    this.HitBuffList.Add(id);
                    TBL.X_Buff.Data.Values raw;
                    // A buff id missing from X_Buff.Data.map stays in HitBuffList and only logs an
                    // error; a buff that is found contributes its atr_effect when that passes
                    // Filled.
                    if (X_Buff.Data.map.TryGetValue(id, out raw))
                    {
                        if (raw.atr_effect.Filled())
                        {
                            mSkillRes.Add(raw.atr_effect);
                            AddSkillEffectConfig(raw.atr_effect);
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("Buff表查找不到 ID ：" + id + "的 Record");
                    }
                }
            }
            if (this.HitBuffCardEffectIDL == null)
            {
                this.HitBuffCardEffectIDL = new List<int>();
            }
            else
            {
                this.HitBuffCardEffectIDL.Clear();
            }
            if (this.HitCardBuffEffect.Filled())
            {
                // A filled text replaces the cleared list with the result of SplitToIntList; an
                // empty text leaves the cleared list in place.
                this.HitBuffCardEffectIDL = this.HitCardBuffEffect.SplitToIntList();
            }

            if (this.HitBuffCardEffectIDL.Count > 0)
            {
                for (int i = 0, length = HitBuffCardEffectIDL.Count; i < length; i++)
                {
                    int id = HitBuffCardEffectIDL[i];
                    Dictionary<int, X_CardEffect.Data.Values> raws = X_CardEffect.Data.map;
                    // This Dictionary indexer throws KeyNotFoundException for a card effect id
                    // missing from X_CardEffect.Data.map, whereas the buff lookups use
                    // TryGetValue.
                    X_CardEffect.Data.Values item = raws[id];
                    TBL.X_Buff.Data.Values raw;
                    // An add_buff of 0 is skipped without a lookup. For example, a card effect
                    // with add_buff 7 that is found in X_Buff contributes buff 7's atr_effect,
                    // while one with add_buff 0 adds nothing.
                    if (item.add_buff != 0&& X_Buff.Data.map.TryGetValue(item.add_buff, out raw))
                    {
                        if (raw.atr_effect.Filled())
                        {
                            mSkillRes.Add(raw.atr_effect);
                            AddSkillEffectConfig(raw.atr_effect);
                        }
                    }
                }
            }
            // The three phase effects are added last, after all buff effects, each only when it
            // passes Filled.
            if (Effect.Filled())
            {
                //添加资源
                this.mSkillRes.Add(Effect);
                AddSkillEffectConfig(Effect);
            }
            if (FrontEffect.Filled())
            {
                this.mSkillRes.Add(FrontEffect);
                AddSkillEffectConfig(FrontEffect);
            }
            if (ImpactHitEffect.Filled())
            {
                this.mSkillRes.Add(ImpactHitEffect);
                AddSkillEffectConfig(ImpactHitEffect);
            }
        }
    }
}
