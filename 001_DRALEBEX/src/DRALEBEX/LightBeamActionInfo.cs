/*
 * Holds the settings of a light beam: the target, the start, loop, hurt and cure effects, the
 * start, sustain and end animations, the duration and check count, the range, the detection
 * radius, hit and penetration flags, and card effects attached after repeated hits. The
 * constructor sets a few defaults, and opportunityExplain lists six timings and one parameter.
 * OnSave registers four effect names as resources and rebuilds AACardEffectIDL from its text
 * field.
 */
using UnityEngine;
using System.Collections.Generic;
using TBL;
using UnityEngine.UI;
using System;

namespace DRALEBEX
{
    [System.Serializable]
    public class LightBeamActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Matches timing id 5 in opportunityExplain, the call made at initialisation.
        /// </summary>
        public const int T_InitParam = 5;

        public LightBeamActionInfo()
        {
            mId = 1021;
            // Only these fields get explicit defaults. The loop effect attaches at FIRE and the
            // farthest distance comes from FIRE_RADIUS, while the hit flags, counts and times keep
            // the defaults of their types.
            FiltInvincible = false;

            AttachAttributeCardEffect = string.Empty;
            LoopEffectAttachPoint = E_AttachPoint.FIRE;
            DistanceGetValue = E_Skill_Range.FIRE_RADIUS;
            ForSummon = false;
        }

        [Action("目标(Desc)", "coder", "Target", E_EditType.INPUT)]
		public string Target
		{
			set;
			get;
		}

        [Action("开始动作特效", "designer", "StartActionEffect", E_EditType.EFFECT)]
        public string StartActionEffect { get; set; }

        [Action("开始动作特效挂载点", "designer", "StartActionEffectAttachPoint", E_EditType.ENUM)]
        public E_AttachPoint StartActionEffectAttachPoint { get; set; }

        [Action("持续特效挂节点", "designer", "LoopEffectAttachPoint", E_EditType.ENUM)]
        public E_AttachPoint LoopEffectAttachPoint { get; set; }

        [Action("光束特效", "designer", "LightBeamEffect", E_EditType.EFFECT)]
        public string LightBeamEffect { get; set; }

        [Action("是否禁止光束特效拉伸", "designer", "ForbidEffectStretch", E_EditType.INPUT)]
        public bool ForbidEffectStretch { get; set; }

        [Action("光束伤害特效", "designer", "HurtEffect", E_EditType.EFFECT)]
        public string HurtEffect { get; set; }

        [Action("伤害特效位置类型", "designer", "HurtEffectPos", E_EditType.ENUM)]
        public HurtEffectPosType HurtEffectPos { get; set; }

        /// <summary>
        /// Selects where the hurt effect appears: at the hit point, at the entity, or at
        /// Entity_Body_2.
        /// </summary>
        public enum HurtEffectPosType
        {
            HitPos, EntityPos, Entity_Body_2
        }

        [Action("光束治疗特效", "designer", "CureEffect", E_EditType.EFFECT)]
        public string CureEffect { get; set; }

        [Action("人物抬手动作", "designer", "StartAction", E_EditType.ANIMATION)]
        public string StartAction { get; set; }

        [Action("人物持续动作", "designer", "SustainAction", E_EditType.ANIMATION)]
        public string SustainAction { get; set; }

        [Action("人物结束动作", "designer", "EndAction", E_EditType.ANIMATION)]
        public string EndAction { get; set; }

        /// <summary>
        /// The total time the beam exists. CheckCount below is labelled as the number of damage
        /// checks.
        /// </summary>
        [Action("光束持续存在总时长", "designer", "SustaninTime", E_EditType.INPUT)]
        public LFixed SustaninTime { get; set; }

        [Action("光束伤害检测次数", "designer", "CheckCount", E_EditType.INPUT)]
        public int CheckCount { get; set; }

        [Action("光束最远距离", "designer", "MaxDistance", E_EditType.INPUT)]
        public LFixed MaxDistance { get; set; }

        [Action("光束最远距离取值字段", "designer", "DistanceGetValue", E_EditType.ENUM)]
        public E_Skill_Range DistanceGetValue { get; set; }

        [Action("光束特效偏移量", "coder", "BulletExcursion", E_EditType.INPUT)]
        public Serializable_Vector3 BulletExcursion { get; set; }
        /// <summary>
        /// Despite its name, this reads BulletExcursion, converting it to a Vec3 through Get on
        /// each access.
        /// </summary>
        public Vec3 BulletDelta_V3
        {
            get
            {
                return BulletExcursion.Get();
            }
        }

        [Action("光束检测器球体半径", "coder", "LightBeamRadius", E_EditType.INPUT)]
        public LFixed LightBeamRadius { get; set; }

        [Action("光束是否命中队友", "coder", "LightBeamHitTeammate", E_EditType.INPUT)]
        public bool LightBeamHitTeammate { get; set; }

        [Action("光束是否命中敌方", "coder", "LightBeamHitEnemy", E_EditType.INPUT)]
        public bool LightBeamHitEnemy { get; set; }

		[Action("光束是否命中Boss", "coder", "LightBeamHitBoss", E_EditType.INPUT)]
		public bool LightBeamHitBoss { get; set; }

        [Action("光束是否命中炮塔", "coder", "LightBeamHitBastion", E_EditType.INPUT)]
        public bool LightBeamHitBastion { get; set; }

        [Action("是否穿透障碍", "coder", "IsPenetrateWall", E_EditType.INPUT)]
        public bool IsPenetrateWall { get; set; }

        [Action("是否穿透英雄", "coder", "IsPenetrateHero", E_EditType.INPUT)]
        public bool IsPenetrateHero { get; set; }

        [Action("是否穿透盾牌", "coder", "IsPenetrateShield", E_EditType.INPUT)]
        public bool IsPenetrateShield { get; set; }

        /// <summary>
        /// AttachAttributeCardEffect below holds card effect ids as text, and OnSave parses it into
        /// AACardEffectIDL.
        /// </summary>
        [Action("光束是否多次命中后附带后续伤害或自疗", "coder", "AttachAttribute", E_EditType.INPUT)]
        public bool AttachAttribute { get; set; }

        [Action("光束是否多次命中后附带后续伤害或自疗卡牌效果", "coder", "AttachAttributeCardEffect", E_EditType.INPUT)]
        public string AttachAttributeCardEffect { get; set; }

        /// <summary>
        /// Has no Action attribute and is filled only in OnSave from AttachAttributeCardEffect.
        /// </summary>
        public List<int> AACardEffectIDL { get; set; }

        [Action("是否锁定技能使用者上半身角度", "coder", "Lock_Caster", E_EditType.INPUT)]
        public bool Lock_Caster { get; set; }

        [Action("过滤掉无敌状态检测", "coder", "FiltInvincible", E_EditType.INPUT)]
        public bool FiltInvincible { get; set; }
		
		[Action("由召唤物的目标驱动旋转", "coder", "ForSummon", E_EditType.INPUT)]
		public bool ForSummon { get; set; }

        public override string[] opportunityExplain
        {
            get
            {
                string[] strs = new string[]
                {
                    "时机id:",
                    " id = 1 : 命中敌人",
                    " id = 2 : 所有检测伤害命中产生附加伤害",
                    " id = 3 : 命中队友",
                    " id = 4 : 所有检测治疗都命中后附加治疗",
                    " id = 5 : 初始化的时候调用",
					" id = 6 : 第一命中对象（除盾牌）减CD",
					"参数id:",
					"   id = 3 : 被击中目标(DescInfo 逻辑)",
                };
                return strs;
            }
        }

        /// <summary>
        /// Runs the base save, then offers the beam, hurt, cure and start action effects to AddRes,
        /// and finally rebuilds the card effect list.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();

            AddRes(LightBeamEffect);
            AddRes(HurtEffect);
            AddRes(CureEffect);
            AddRes(StartActionEffect);

            // After this step AACardEffectIDL is never null: it is either a new empty list or the
            // old list emptied.
            if (AACardEffectIDL == null) { AACardEffectIDL = new List<int>(); }
            else AACardEffectIDL.Clear();
            // When the text is Filled, the emptied list is replaced by the list SplitToIntList
            // returns. Otherwise it stays empty, so a cleared text field leaves no ids from an
            // earlier save.
            if (AttachAttributeCardEffect.Filled())
            {
                AACardEffectIDL = AttachAttributeCardEffect.SplitToIntList();
            }
        }

        /// <summary>
        /// Names for which Filled() is false are skipped, so unset effect fields add no resources.
        /// </summary>
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
	}
}
