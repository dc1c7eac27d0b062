/*
 * Holds the editor-set options for a circular area detection action: where the circle sits, how
 * its radius is found and scaled, which units it may hit or skip, and which effects it shows. The
 * constructor fills in defaults and the editor sets the properties that carry an Action attribute.
 * OnSave then turns the card-effect and talent ID strings into integer lists and registers the two
 * effect names as skill resources through the base class. The two list properties carry no Action
 * attribute; they are derived from their string counterparts each time the object is saved.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TBL;

namespace DRALEBEX
{
    /// <summary>
    /// Derives from EditorInfoNew, which provides the mId and mSkillRes members,
    /// AddSkillEffectConfig, and the overridable opportunityExplain and OnSave that this class
    /// fills in.
    /// </summary>
    [Serializable]
    public class CircleRangeInfo : EditorInfoNew
    {
        public CircleRangeInfo()
        {
            // Action-type id stored in the base class; the six classes in this document each
            // assign a different value, 1004 here.
            mId = 1004;
            // These string options start as empty strings rather than null, so none of them is
            // null when first read.
            CircleCenter = string.Empty;
            Ignore = string.Empty;
            Except = string.Empty;
            Effect = string.Empty;
            FloorEffect = string.Empty;
            // By default the radius is taken from the effect's collider rather than from
            // CircleRadius alone.
            UseEffectCollider = true;
            // Fixed-point default radius of 5, so a newly created action has a usable size before
            // a designer changes it.
            CircleRadius = Fix.ToFix(5);
            CircleRadiusCardEffect = string.Empty;
            // Only the card-effect list is created here; CircleRadiusTalentIDList stays unset
            // until OnSave creates it.
            CircleRadiusCEIDList = new List<int>();

            // Detection starts with no delay. Of the three hit flags, only hitting enemy heroes is
            // on by default.
            DetectionDelay = LFixed.zero;      
            HitFriendHero = false;
            HitFriendSummon = false;
            HitEnemyHero = true;
            NotDestroyImmediateExcept = false;
            IgnoreBoss = false;
            IgnoreBastion = false;
            TalentChange = false;
            IgnoreSupply = false;
            ExceptSelf = false;
            AbsBulletValue = string.Empty;
            SummonID = string.Empty;
        }

        /// <summary>
        /// Builds a new array on every get. It lists the trigger ids first, then a blank entry as a
        /// separator, then the parameter ids this action passes on. Id 99 documents a value
        /// received from a parent action.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {

                //需要达到什么条件才执行
                string[] explains =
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
                    "   id = 12 : 检测完毕,并且没检测到目标时",
                    "   id = 13 : 检测到自己释放的盾牌时",
                    "   id = 14 : 检测到只有一个敌方英雄时",
                    "   id = 15 : 检测到大于一个敌方英雄时",
                    "   id = 16 : 检测到技能释放者（召唤物的话就是它的主人） 指定id的召唤物",
               string.Empty,
                 //需要返回什么参数
                 "参数id:",
                    "   id = 1 : 开始位置(V3 逻辑)",
                    "   id = 2 : 最近检测到的目标(DescInfo 逻辑)",
                    "   id = 3 : 检测到的所有目标(List<DescInfo> 逻辑)",
                    "   id = 4 : 排除目标(List<DescInfo> 逻辑)",
                    "   id = 5 : 最近检测到的目标位置(V3 逻辑)",
                    "   id = 6 : 最近检测到的目标Rot(Rot 逻辑)",
                    "   id = 7 : 缩放(LFixed)",
                    "   id = 99 : 子弹伤害绝对值（父原子传递）",
                };

                return explains;
            }
        }

        /// <summary>
        /// For each editor option, the Action attribute's first argument is the label and the
        /// second marks it as coder or designer. The third argument matches the property name, and
        /// the fourth is the edit type (INPUT, ENUM or EFFECT in this class).
        /// </summary>
        [Action("独立于技能存在", "coder", "PutInActionRoot", E_EditType.INPUT)]
        public bool PutInActionRoot
        {
            get;
            set;
        }

        [Action("圆心(V3 逻辑)", "coder", "CircleCenter", E_EditType.INPUT)]
        public string CircleCenter
        {
            get;
            set;
        }
        [Action("排除目标(父原子传递)", "coder", "Ignore", E_EditType.INPUT)]
        public string Ignore
        {
            get;
            set;
        }
        [Action("排除目标(Array[Desc 逻辑], '|'分割)", "coder", "Except", E_EditType.INPUT)]
        public string Except
        {
            get;
            set;
        }

        [Action("特效显示", "designer", "Effect", E_EditType.EFFECT)]
        public string Effect
        {
            get;
            set;
        }

        [Action("特效高度类型", "coder", "EffectHightType", E_EditType.ENUM)]
        public E_CirleRange_HightType EffectHightType
        {
            get;
            set;
        }

        [Action("地面特效", "designer", "FloorEffect", E_EditType.EFFECT)]
        public string FloorEffect
        {
            get;
            set;
        }

        [Action("是否使用特效的Collider计算半径", "designer", "UseEffectCollider", E_EditType.INPUT)]
        public bool UseEffectCollider
        {
            get;
            set;
        }

        [Action("圆形半径 取值类型", "designer", "CircleRadiusType", E_EditType.ENUM)]
        public E_Skill_Range CircleRadiusType
        {
            get;
            set;
        }

        [Action("圆形半径", "designer", "CircleRadius", E_EditType.INPUT)]
        public LFixed CircleRadius
        {
            get;
            set;
        }

        [Action("圆形半径天赋效果", "designer", "CircleRadiusTalent", E_EditType.INPUT)]
        public string CircleRadiusTalent
        {
            get;
            set;
        }
        /// <summary>
        /// Rebuilt from CircleRadiusTalent in OnSave and has no Action attribute of its own.
        /// </summary>
        public List<int> CircleRadiusTalentIDList
        {
            get;
            set;
        }
        [Action("半径缩放[LFixed]", "designer", "RadiusScale", E_EditType.INPUT)]
        public string RadiusScale
        {
            get;
            set;
        }

        [Action("半径缩放(数值）", "designer", "ScaleValue", E_EditType.INPUT)]
        public LFixed ScaleValue
        {
            get;
            set;
        }

        [Action("圆形半径卡牌效果", "designer", "CircleRadiusCardEffect", E_EditType.INPUT)]
        public string CircleRadiusCardEffect
        {
            get;
            set;
        }

        /// <summary>
        /// Rebuilt from CircleRadiusCardEffect in OnSave and has no Action attribute of its own.
        /// </summary>
        public List<int> CircleRadiusCEIDList
        {
            get;
            set;
        }

        [Action("圆环宽度（0表示这是个圆）", "designer", "AnnulusWidth", E_EditType.INPUT)]
        public LFixed AnnulusWidth
        {
            get;
            set;
        }

        [Action("检测延时", "designer", "DetectionDelay", E_EditType.INPUT)]
        public LFixed DetectionDelay
        {
            get;
            set;
        }

        [Action("是否会击中友方英雄", "designer", "HitFriendHero", E_EditType.INPUT)]
        public bool HitFriendHero
        {
            get;
            set;
        }

        [Action("是否会击中友方召唤物", "designer", "HitFriendSummon", E_EditType.INPUT)]
        public bool HitFriendSummon
        {
            get;
            set;
        }

        [Action("是否会击中敌方英雄", "designer", "HitEnemyHero", E_EditType.INPUT)]
        public bool HitEnemyHero
        {
            get;
            set;
        }
        [Action("是否忽略Boss类型", "designer", "IgnoreBoss", E_EditType.INPUT)]
        public bool IgnoreBoss
        {
            get;
            set;
        }
        [Action("是否忽略炮塔类型", "designer", "IgnoreBastion", E_EditType.INPUT)]
        public bool IgnoreBastion
        {
            get;
            set;
        }
        [Action("是否忽略补给塔类型", "designer", "IgnoreSupply",E_EditType.INPUT)]
        public bool IgnoreSupply
        {
            get;
            set;
        }
        [Action("是否只检测英雄单位", "designer", "OnlyHero", E_EditType.INPUT)]
        public bool OnlyHero
        {
            get;
            set;
        }
        [Action("是否穿盾", "designer", "PierceSheld", E_EditType.INPUT)]
        public bool PierceSheld
        {
            get;
            set;
        }

        [Action("是否会检测到盾牌", "designer", "CheckSheld", E_EditType.INPUT)]
        public bool CheckSheld
        {
            get;
            set;
        }

        [Action("是否判断可见性", "designer", "DetectionCanSee", E_EditType.INPUT)]
        public bool DetectionCanSee
        {
            get;
            set;
        }

        [Action("是否只选中ActiveEntity", "designer", "OnlyActive", E_EditType.INPUT)]
        public bool OnlyActive
        {
            get;
            set;
        }

        [Action("是否忽略自己", "designer", "ExceptSelf", E_EditType.INPUT)]
        public bool ExceptSelf
        {
            get;
            set;
        }
		
		[Action("ExceptDescList是否把护盾视作目标", "designer", "ShieldAsTarget", E_EditType.INPUT)]
		public bool ShieldAsTarget
		{
		    get;
		    set;
		}
        [Action("排除目标列表不立即清除", "coder", "NotDestroyImmediateExcept", E_EditType.INPUT)]
        public bool NotDestroyImmediateExcept
        {
            get;
            set;
        }
        [Action("位移碰撞目标列表List<DescInfo> （和上面排除目标选项互斥）", "coder", "ExceptDescList", E_EditType.INPUT)]
        public string ExceptDescList
        {
            get;
            set;
        }

        [Action("选择范围是否受天赋影响", "designer", "TalentChange", E_EditType.INPUT)]
        public bool TalentChange
        {
            get;
            set;
        }

        [Action("子弹伤害的加值（父原子传递）", "designer", "AbsBulletValue", E_EditType.INPUT)]
        public string AbsBulletValue
        {
            get;
            set;
        }

        [Action("召唤物ID", "coder", "SummonID", E_EditType.INPUT)]
        public string SummonID
        {
            get;
            set;
        }

        /// <summary>
        /// After this runs, each ID list is empty when its string isn't Filled; otherwise it holds
        /// SplitToIntList's result. For example, a string that parses to 3 and 7 leaves the list as
        /// [3, 7].
        /// </summary>
        public override void OnSave()
        {
            // The base save runs first, before this class adds anything to mSkillRes.
            base.OnSave();
            if (null == CircleRadiusCEIDList)
            {
                CircleRadiusCEIDList = new List<int>();
            }
            else
            {
                // Clearing covers the case where the string is not filled. When it is filled, the
                // list is replaced by a new instance below and the cleared object is dropped.
                CircleRadiusCEIDList.Clear();
            }
            if (CircleRadiusCardEffect.Filled())
            {
                CircleRadiusCEIDList = CircleRadiusCardEffect.SplitToIntList();
            }
            // The constructor does not create the talent list, so this null check is what makes
            // sure it exists after saving.
            if (null == CircleRadiusTalentIDList)
            {
                CircleRadiusTalentIDList = new List<int>();
            }
            else
            {
                CircleRadiusTalentIDList.Clear();
            }
            if (CircleRadiusTalent.Filled())
            {
                CircleRadiusTalentIDList = CircleRadiusTalent.SplitToIntList();
            }
            // Both effect names go through AddRes, which skips any name that isn't Filled.
            AddRes(Effect);
            AddRes(FloorEffect);
        }

        /// <summary>
        /// Registers one resource name by adding it to the inherited mSkillRes and passing it to
        /// AddSkillEffectConfig. Calling it twice with the same name adds it twice unless mSkillRes
        /// itself rejects duplicates.
        /// </summary>
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }

}
