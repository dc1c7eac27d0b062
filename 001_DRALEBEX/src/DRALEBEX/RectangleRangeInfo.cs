/*
 * Editor configuration for a rectangular hit check, tagged E_ActionType.Rectangle. It holds a
 * center and rotation as text, a size and offset along each side with an enum choosing how each
 * side's length is taken, hit filters, and display effects. On save the base step runs, then
 * Effect and FloorEffect are registered as skill resources through AddRes.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 矩形范围检测Action
    /// </summary>
    [Serializable]
    public class RectangleRangeInfo : EditorInfoNew
    {
        /// <summary>
        /// A new rectangle is 1 by 1 with no offset or delay, hits enemy heroes but not friendly
        /// heroes or summons, and uses the effect's collider. The three enum fields, and the flags
        /// from OnlyHero onward, are not assigned and so hold their zero or false defaults.
        /// </summary>
        public RectangleRangeInfo() : base()
        {
            mId = E_ActionType.Rectangle;
            RectCenter = string.Empty;
            RectRotation = string.Empty;
            Except = string.Empty;
            Effect = string.Empty;
            FloorEffect = string.Empty;
            UseEffectCollider = true;
            RectHeight = LFixed.one;
            RectWidth = LFixed.one;
            DetectionDelay = LFixed.zero;
            HitFriendHero = false;
            HitFriendSummon = false;
            HitEnemyHero = true;
            IgnoreBoss = false;
            IgnoreBastion = false;
            OffWidth = LFixed.zero;
            OffHeight = LFixed.zero;
        }

        [ActionAttribute("圆心(V3 逻辑)", "coder", "RectCenter", E_EditType.INPUT, null)]
        public string RectCenter { get; set; }

        [ActionAttribute("旋转(Rot)", "coder", "RectRotation", E_EditType.INPUT, null)]
        public string RectRotation { get; set; }

        /// <summary>
        /// Several Desc targets go in one string separated by '|', for example two entries written
        /// as first|second.
        /// </summary>
        [ActionAttribute("排除目标(Array[Desc 逻辑], '|'分割)", "coder", "Except", E_EditType.INPUT, null)]
        public string Except { get; set; }

        [ActionAttribute("特效显示", "designer", "Effect", E_EditType.EFFECT, null)]
        public string Effect { get; set; }

        [ActionAttribute("特效高度类型", "coder", "EffectHightType", E_EditType.ENUM, null)]
        public E_CirleRange_HightType EffectHightType { get; set; }

        [ActionAttribute("地面特效", "designer", "FloorEffect", E_EditType.EFFECT, null)]
        public string FloorEffect { get; set; }

        [ActionAttribute("是否使用特效的Collider计算半径", "designer", "UseEffectCollider", E_EditType.INPUT, null)]
        public bool UseEffectCollider { get; set; }

        /// <summary>
        /// Pairs with RectHeight: by its label, this enum picks how the long side's value is taken,
        /// and RectWidthType does the same for RectWidth.
        /// </summary>
        [ActionAttribute("矩形长边 取值类型", "designer", "RectHeightType", E_EditType.ENUM, null)]
        public E_Skill_Range RectHeightType { get; set; }

        [ActionAttribute("离中心点偏移长", "designer", "OffHeight", E_EditType.INPUT, null)]
        public LFixed OffHeight { get; set; }

        [ActionAttribute("离中心点偏移宽", "designer", "OffWidth", E_EditType.INPUT, null)]
        public LFixed OffWidth { get; set; }

        [ActionAttribute("矩形长", "designer", "RectHeight", E_EditType.INPUT, null)]
        public LFixed RectHeight { get; set; }

        [ActionAttribute("矩形宽边 取值类型", "designer", "RectWidthType", E_EditType.ENUM, null)]
        public E_Skill_Range RectWidthType { get; set; }

        [ActionAttribute("矩形宽", "designer", "RectWidth", E_EditType.INPUT, null)]
        public LFixed RectWidth { get; set; }

        [ActionAttribute("检测延时", "designer", "DetectionDelay", E_EditType.INPUT, null)]
        public LFixed DetectionDelay { get; set; }

        [ActionAttribute("是否会击中友方英雄", "designer", "HitFriendHero", E_EditType.INPUT, null)]
        public bool HitFriendHero { get; set; }

        [ActionAttribute("是否会击中友方召唤物", "designer", "HitFriendSummon", E_EditType.INPUT, null)]
        public bool HitFriendSummon { get; set; }

        [ActionAttribute("是否会击中敌方英雄", "designer", "HitEnemyHero", E_EditType.INPUT, null)]
        public bool HitEnemyHero { get; set; }

        [ActionAttribute("是否忽略Boss类型", "designer", "IgnoreBoss", E_EditType.INPUT, null)]
        public bool IgnoreBoss { get; set; }

        [ActionAttribute("是否忽略炮塔类型", "designer", "IgnoreBastion", E_EditType.INPUT, null)]
        public bool IgnoreBastion { get; set; }

        [ActionAttribute("是否只检测英雄单位", "designer", "OnlyHero", E_EditType.INPUT, null)]
        public bool OnlyHero { get; set; }

        [ActionAttribute("是否穿盾", "designer", "PierceSheld", E_EditType.INPUT, null)]
        public bool PierceSheld { get; set; }

        [ActionAttribute("是否会检测到盾牌", "designer", "CheckSheld", E_EditType.INPUT, null)]
        public bool CheckSheld { get; set; }

        [ActionAttribute("是否判断可见性", "designer", "DetectionCanSee", E_EditType.INPUT, null)]
        public bool DetectionCanSee { get; set; }

        [ActionAttribute("是否只选中ActiveEntity", "designer", "OnlyActive", E_EditType.INPUT, null)]
        public bool OnlyActive { get; set; }

        /// <summary>
        /// By its label, this controls whether shields count as targets when matching the Except
        /// list.
        /// </summary>
        [ActionAttribute("ExceptDescList是否把护盾视作目标", "designer", "ShieldAsTarget", E_EditType.INPUT, null)]
        public bool ShieldAsTarget { get; set; }

        public override string[] opportunityExplain
        {
            get
            {
                // Eleven timing ids cover friendly, enemy, self, shield and non-shield hits, and
                // enemy summons versus non-summons. They also cover atom start, completion (3),
                // completion with targets found (10), and a summon caster finding its owner.
                // Parameters give the start position, the latest target and its position, and the
                // full target list.
                string[] opportunity =
                {
                "时机id:",
                "   id = 1 : 检测到友方英雄时",
                "   id = 2 : 检测到敌方英雄时",
                "   id = 3 : 检测完毕时",
                "   id = 4 : 检测到自己时",
                "   id = 5 : 检测到盾牌时",
                "   id = 6 : 检测到非盾牌目标时",
                "   id = 7 : 检测到敌方英雄且是召唤物时",
                "   id = 8 : 检测到敌方英雄且不是召唤物时",
                "   id = 9 : 原子Start时",
                "   id = 10 : 检测完毕,并且检测到目标时",
                "   id = 11 : 技能释放者是召唤物，并且检测到它的主人时",
                "",
                "参数id:",
                "   id = 1 : 开始位置(V3 逻辑)",
                "   id = 2 : 最近检测到的目标(DescInfo 逻辑)",
                "   id = 3 : 检测到的所有目标(List<DescInfo> 逻辑)",
                "   id = 4 : 最近检测到的目标位置(V3 逻辑)",
                };

                return opportunity;
            }
        }

        /// <summary>
        /// The base save runs first, then each effect name passes through AddRes, which skips empty
        /// ones. For example, with Effect set and FloorEffect empty, only Effect is added.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            AddRes(Effect);
            AddRes(FloorEffect);
        }

        /// <summary>
        /// Adds the name to mSkillRes and calls AddSkillEffectConfig for it, only when
        /// StringExt.Filled accepts it.
        /// </summary>
        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
