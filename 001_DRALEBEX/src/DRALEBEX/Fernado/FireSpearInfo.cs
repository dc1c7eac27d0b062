/*
 * Editor data for a flame attack: a stretchable flame effect whose tail radius runs between a
 * minimum and a maximum (with a strengthened variant), muzzle, tail, hit-person and hit-wall
 * effects, a range, an energy cost per 1/16 second, switches for which unit kinds take damage, and
 * a list of card effects to check. The T_ constants name the four timing ids and the ID_ constants
 * the three parameter ids that opportunityExplain describes. OnSave registers all seven effect
 * names, rebuilds CheckBuffEffectIDList from the comma-separated CheckBuffCardEffect text and,
 * when that list is non-empty, hands it to AddCardEffectBuffRes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX.Fernado
{
    /// <summary>
    /// 范尼多的喷火技能
    /// 
    /// 触发时机分4种:
    /// 1:攻击到人的时候普通火焰阶段(要添加伤害buff)
    /// 2:挂接特效到墙上
    /// 3:挂接特效到人身上
    /// 4:攻击到人的时候火焰扩大阶段(要添加伤害buff)
    /// 
    /// 参数:
    ///  1:ID_HitTarget
    ///  2:ID_HitPoint
    ///  3:ID_TargetPoint
    /// </summary>
    [Serializable()]
    public class FireSpearInfo : EditorInfoNew
    {
        /// <summary>
        /// Timing ids 1 to 4 follow the order of the four entries under 触发时机 in opportunityExplain
        /// (T_AttachEffectToWall is 2, matching "2:挂接特效到墙上"), so renumbering one means editing both
        /// places.
        /// </summary>
        public const int T_HitMan = 1;
        public const int T_AttachEffectToWall = 2;
        public const int T_AttachEffectToMan = 3;
        public const int T_MaxFireHitMan = 4;

        /// <summary>
        /// Parameter ids 1 to 3 match the 参数 entries in opportunityExplain, which also give their
        /// types: KernalEntity for the hit target and Vec3 for both points.
        /// </summary>
        public const int ID_HitTarget = 1;
        public const int ID_HitPoint = 2;
        public const int ID_TargetPoint = 3;
        public FireSpearInfo()
        {
            mId = E_SkillAction.FireSpear_Skill_Action;
            // The defaults are a reach of 4, a starting minimum tail radius of 2, a default
            // maximum of 6 and a strengthened maximum of 10; ConsumePower starts at LFixed.one.
            MaxAttackRange = Fix.ToFix(4);

            Effect_Str = string.Empty;
            Effect_Str_Loop = string.Empty;
            Effect_Scale = string.Empty;
            IncreaseEffect_Scale = string.Empty;
            Effect_Target = string.Empty;
            Effect_Hitman = string.Empty;
            Effect_Hitwall = string.Empty;
            ConsumePower = LFixed.one;

            HitHero = true;
            HitPawn = true;
            HitCastle = true;
            HitShield = true;

            Effect_Hitman_T = LFixed._02;
            Effect_Hitwall_T = LFixed._02;

            AttackActionName = string.Empty;
            MinRadius = Fix.ToFix(2);
            MaxRadius = Fix.ToFix(6);
            IncreaseMaxRadius = Fix.ToFix(10);
            MARGetValue = E_Skill_Range.NONE;

            FlameHeight = LFixed._05;

            // CheckBuffCardEffect and HitInterval get no value here and start at their types'
            // defaults; OnSave also copes with a null CheckBuffEffectIDList.
            CheckBuffEffectIDList = new List<int>();
        }
        /// <summary>
        /// Builds a new array on every read; the blank entry only separates the timing list from
        /// the parameter list.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {
                return new string[] {"触发时机:",
                                     "   1:攻击到人的时候普通火焰阶段(要添加伤害buff)",
                                     "   2:挂接特效到墙上",
                                     "   3:挂接特效到人身上",
                                     "   4:攻击到人的时候火焰扩大阶段(要添加伤害buff)",
                                     "                       ",
                                     "参数:",
                                     "  1:ID_HitTarget(KernalEntity)",
                                     "  2:ID_HitPoint(Vec3)",
                                     "  3:ID_TargetPoint(Vec3)"};

            }
        }
        /// <summary>
        /// 攻击表现动作
        /// </summary>
        [Action("攻击动作名称", "artist", "AttackActionName", EditType: E_EditType.ANIMATION)]
        public string AttackActionName { get; set; }
        /// <summary>
        /// 枪口特效名称
        /// </summary>

        [Action("枪口特效出现阶段", "artist", "Effect_Str", EditType: E_EditType.EFFECT)]
        public string Effect_Str { get; set; }
        [Action("枪口特效循环阶段", "artist", "Effect_Str_Loop", EditType: E_EditType.EFFECT)]
        public string Effect_Str_Loop { get; set; }

        //默认火焰尾部特效名称
        [Action("可拉伸特效", "artist", "Effect_Scale", EditType: E_EditType.EFFECT)]
        public string Effect_Scale { get; set; }

        [Action("强化版可拉伸特效", "artist", "IncreaseEffect_Scale", EditType: E_EditType.EFFECT)]
        public string IncreaseEffect_Scale { get; set; }

        /// <summary>
        /// 火焰的尾部特效名称
        /// </summary>
        [Action("火焰的尾端的特效", "artist", "Effect_Target", EditType: E_EditType.EFFECT)]
        public string Effect_Target { get; set; }

        [Action("火焰打到人的特效", "artist", "Effect_Hitman", EditType: E_EditType.EFFECT)]
        public string Effect_Hitman { get; set; }

        [Action("打到人的特效的出现间隔", "artist", "Effect_Hitman_T", EditType: E_EditType.INPUT)]
        public LFixed Effect_Hitman_T { get; set; }

        [Action("火焰打到墙的特效", "artist", "Effect_Hitwall", EditType: E_EditType.EFFECT)]
        public string Effect_Hitwall { get; set; }

        [Action("打到墙的特效的出现间隔", "artist", "Effect_Hitwall_T", EditType: E_EditType.INPUT)]
        public LFixed Effect_Hitwall_T { get; set; }

        /// <summary>
        /// 火焰的最远攻击距离
        /// </summary>
        [Action("最长的攻击距离(米)", "designer", "MaxAttackRange", EditType: E_EditType.INPUT)]
        public LFixed MaxAttackRange { get; set; }

        /// <summary>
        /// 最长攻击距离的取值字段
        /// 0:从输入数据取值
        /// 1:从X_Skill表取值
        /// 格式同:技能多重攻击检测范围不定参数取值字段
        /// </summary>
        [Action("最长的攻击距离取值字段", "designer", "MARGetValue", EditType: E_EditType.ENUM)]
        public E_Skill_Range MARGetValue { get; set; }
        /// <summary>
        /// 每次使用技能要扣除的能量
        /// 1/16秒扣除的能量。
        /// </summary>
        [Action("每1/16秒消耗的能量值", "designer", "ConsumePower", EditType: E_EditType.INPUT)]
        public LFixed ConsumePower { get; set; }

        /// <summary>
        /// 火焰的最长半径
        /// </summary>
        [Action("默认的火焰尾部最大半径", "designer", "MaxRadius", EditType: E_EditType.INPUT)]
        public LFixed MaxRadius { get; set; }

        [Action("强化的火焰尾部最大半径", "designer", "IncreaseMaxRadius", EditType: E_EditType.INPUT)]
        public LFixed IncreaseMaxRadius { get; set; }

        /// <summary>
        /// 火焰刚开始的时候半径
        /// </summary>
        [Action("默认的火焰的开始最小半径", "designer", "MinRadius", EditType: E_EditType.INPUT)]
        public LFixed MinRadius { get; set; }


        /// <summary>
        /// 是否对炮塔，小兵，英雄，盾牌有伤害
        /// </summary>
        [Action("是否对炮塔产生伤害", "designer", "HitCastle", EditType: E_EditType.INPUT)]
        public bool HitCastle { get; set; }
        [Action("是否对小兵产生伤害", "designer", "HitPawn", EditType: E_EditType.INPUT)]
        public bool HitPawn { get; set; }
        [Action("是否对英雄产生伤害", "designer", "HitHero", EditType: E_EditType.INPUT)]
        public bool HitHero { get; set; }
        [Action("是否对盾牌伤害", "designer", "HitShield", EditType: E_EditType.INPUT)]
        public bool HitShield { get; set; }

        /// <summary>
        /// 火焰发出点到地面的相对高度
        /// </summary>
        [Action("火焰发出点到地面的相对高度", "designer", "FlameHeight", EditType: E_EditType.INPUT)]
        public LFixed FlameHeight { get; set; }

        /// <summary>
        /// 生效之间的时间间隔
        /// </summary>
        [Action("产生伤害的频率", "designer", "HitInterval", EditType: E_EditType.INPUT)]
        public LFixed HitInterval { get; set; }

        /// <summary>
        /// Comma-separated card effect ids, which OnSave parses with SplitToIntList(',') into
        /// CheckBuffEffectIDList.
        /// </summary>
        [Action("检测的Buff卡牌效果集合", "designer", "CheckBuffCardEffect", EditType: E_EditType.INPUT)]
        public string CheckBuffCardEffect { get; set; }

        /// <summary>
        /// A derived list with no Action attribute; only OnSave rewrites it.
        /// </summary>
        public List<int> CheckBuffEffectIDList { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            // Seven effect names go through AddRes; each one that passes Filled is appended to
            // mSkillRes and registered with AddSkillEffectConfig.
            AddRes(Effect_Str);
            AddRes(Effect_Str_Loop);
            AddRes(Effect_Scale);
            AddRes(IncreaseEffect_Scale);
            AddRes(Effect_Target);
            AddRes(Effect_Hitman);
            AddRes(Effect_Hitwall);
            // Makes sure a list object exists before the text is checked, so an empty
            // CheckBuffCardEffect gives an empty list rather than the previous ids.
            if (this.CheckBuffEffectIDList == null)
            {
                this.CheckBuffEffectIDList = new List<int>();
            }
            else
            {
                this.CheckBuffEffectIDList.Clear();
            }
            if (CheckBuffCardEffect.Filled())
            {
                // When the text passes Filled, the cleared list is discarded and replaced by the
                // result of SplitToIntList, so the Clear above matters only for empty text.
                CheckBuffEffectIDList = CheckBuffCardEffect.SplitToIntList(',');
            }
            // Only a non-empty id list is passed on to AddCardEffectBuffRes.
            if (CheckBuffEffectIDList.Count > 0)
            {
                this.AddCardEffectBuffRes(this.CheckBuffEffectIDList);
            }
        }
        /// <summary>
        /// Follows the same pattern as the other actions: names that fail Filled are ignored, so
        /// unset effect fields add nothing.
        /// </summary>
        private void AddRes(string str)
        {
            if (str.Filled())
            {
                //添加资源
                this.mSkillRes.Add(str);
                AddSkillEffectConfig(str);
            }
        }
    }
}
