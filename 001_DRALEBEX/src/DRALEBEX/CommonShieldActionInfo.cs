/*
 * Holds the editor settings of a shield action. These cover the shield's effects and attach point,
 * where its position and rotation come from, which power supplies its HP, follow and collision
 * flags, absorb and damage-threshold values, and card-effect id lists. The constructor sets the
 * defaults, and the Action-attributed properties are edited by coder, designer or artist. OnSave
 * runs the base save, then registers the two effect names as skill resources through AddRes. It
 * also rebuilds the three int lists from their text fields, so those lists match the text only
 * after OnSave has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace DRALEBEX
{
    [System.Serializable]
    public class CommonShieldActionInfo : EditorInfoNew
    {
        public CommonShieldActionInfo()
        {
            // mId is the type's fixed numeric id, assigned here before any other default.
            mId = 1014;

            // Both effect names start as empty strings, so AddRes skips them in OnSave until an
            // artist fills them in.
            Effect = string.Empty;
            CardEffect = string.Empty;
            EffectAttachPoint = E_AttachPoint.NULL;

            //需要在技能结束时恢复最大能量值
            NeedMaxPowerByEnd = false;
            // A new shield uses strong follow (IsFollow) and not weak follow (IsFollow2), and it
            // ends at its configured time (UseEffectTime) with PlayTime still zero.
            IsFollow = true;
            UseEffectTime = true;
            PlayTime = LFixed.zero;
            ShieldType = E_CommonShieldType.DEFAULT;
            CheckUnit = false;
            IsUseActiveType = false;
            IsShowLifeBar = false;
            IsFollow2 = false;
            // AbsorbHitCardEIDL and ShildCardEffectList start as empty lists here, while
            // DamageThresholdValueCardEIDL stays null until OnSave assigns it.
            AbsorbHitCardEIDL = new List<int>();
            BaseAbsorbHitValue = LFixed.zero;

            ShildCardEffect = string.Empty;
            ShildCardEffectList = new List<int>();
            IsObstacle = false;
            ShieldPos = string.Empty;
            TalentChange = false;
            CardAddShieldHp = false;
            ShildCardEffectID = 0;
        }

        /// <summary>
        /// Builds a new help array on every get. Trigger ids 1 to 10 cover end, absorbed damage,
        /// start, ally, enemy or own-side collision, each hit and three damage-accumulation rules.
        /// Parameter ids 1 to 10 cover total and latest absorbed damage, extra damage, the hit
        /// target and its logic position, the effect's position and rotation, and the shield, owner
        /// and damage-source entities.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {
                string[] arr = new string[]
                {
                    "时机id",
                    "    id = 1 : 结束时触发",
                    "    id = 2 : 有吸收到伤害时触发",
                    "    id = 3 : 开始时触发",
                    "    id = 4 : 友军与盾碰撞时触发",
                    "    id = 5 : 敌军与盾碰撞时触发",
                    "    id = 6 : 每次受到伤害时触发",
                    "    id = 7 : 伤害积累到一定数值触发（多次积累多次触发）",
                    "    id = 8 : 伤害积累到一定百分比触发（天赋，单次）",
                    "    id = 9 : 伤害积累到一定数值触发（多次积累一次次触发）",
                    "    id = 10 : 我方与盾碰撞时触发（包括自己）",
                    "参数id",
                    "    id = 1 : 吸收的总伤害",
                    "    id = 2 : 盾牌碰到的目标",
                    "    id = 3 : 最近一次吸收到的伤害",
                    "    id = 4 : 额外的伤害值",
                    "    id = 5 : 盾牌特效此时位置",
                    "    id = 6 : 盾牌特效此时旋转",
                    "    id = 7 : 盾牌碰到的目标的逻辑位置vec3",
                    "    id = 8 : 盾牌的kernalentity",
                    "    id = 9 : 盾牌拥有者的kernalentity",
                    "   id = 10 : 伤害来源者的kernalentity"
                };
                return arr;
            }
        }

        /// <summary>
        /// Rotation source as text; the constructor never sets it, so it stays null until edited,
        /// unlike ShieldPos, which starts empty.
        /// </summary>
        [Action("盾牌方向（Rot)", EditorInfo.EditIndex.coder)]
        public string ShieldRot
        {
            get;
            set;
        }

        [Action("盾牌类型", EditorInfo.EditIndex.coder, mEditType = E_EditType.ENUM)]
        public E_CommonShieldType ShieldType
        {
            get;
            set;
        }

        [Action("盾牌持续阶段特效", EditorInfo.EditIndex.artist, mEditType = E_EditType.EFFECT)]
        public string Effect
        {
            get;
            set;
        }

        [Action("有卡牌时盾牌持续阶段特效", EditorInfo.EditIndex.artist, mEditType = E_EditType.EFFECT)]
        public string CardEffect
        {
            get;
            set;
        }

        //挂接点
        [Action("特效挂接点", EditorInfo.EditIndex.artist, mEditType = E_EditType.ENUM)]
        public E_AttachPoint EffectAttachPoint
        {
            get;
            set;
        }

        //盾牌相对位置
        [Action("盾牌位置相对偏移", EditorInfo.EditIndex.artist)]
        public Serializable_Vector3 PosDelta
        {
            get;
            set;
        }
        /// <summary>
        /// Converts the edited Serializable_Vector3 offset into a Vec3 through Get() on each read.
        /// </summary>
        public Vec3 PosDelta_V3
        {
            get { return PosDelta.Get(); }
        }

        /// <summary>
        /// The constructor leaves this at 0; the label says the skill's own PowerID is used by
        /// default.
        /// </summary>
        [Action("护盾血量所用PowerID，默认为Skill的PowerID", EditorInfo.EditIndex.designer)]
        public int ShieldPowerID
        {
            get;
            set;
        }

        [Action("盾牌额外百分比血量", EditorInfo.EditIndex.designer)]
        public LFixed ExtraPowerPercent
        {
            get;
            set;
        }

        [Action("结束时是否恢复最大能量值", EditorInfo.EditIndex.designer)]
        public bool NeedMaxPowerByEnd
        {
            get;
            set;
        }

        //客户端和服务器都不改变Skill的Power
        [Action("不改变Power值", EditorInfo.EditIndex.designer)]
        public bool NotChangeSkillPower
        {
            get;
            set;
        }

        //盾牌是否挂接在目标上
        [Action("盾牌跟随目标[KernalEntity]", EditorInfo.EditIndex.designer)]
        public string TargetEntity
        {
            get;
            set;
        }

        /// <summary>
        /// IsFollow and IsFollow2 are separate flags with opposite defaults, set in the
        /// constructor.
        /// </summary>
        [Action("是否强跟随", EditorInfo.EditIndex.coder)]
        public bool IsFollow
        {
            get;
            set;
        }

        [Action("是否弱跟随", EditorInfo.EditIndex.coder)]
        public bool IsFollow2
        {
            get;
            set;
        }

        [Action("是否忽略Firing状态的设置", EditorInfo.EditIndex.coder)]
        public bool IgnoreFiring
        {
            get;
            set;
        }

        [Action("是否使用配置时间作为结束时间", EditorInfo.EditIndex.designer)]
        public bool UseEffectTime
        {
            get;
            set;
        }

        [Action("特效持续时间", EditorInfo.EditIndex.designer)]
        public LFixed PlayTime
        {
            get;
            set;
        }
        [Action("圆环半径", EditorInfo.EditIndex.designer)]
        public LFixed Radius
        {
            get;
            set;
        }

        [Action("圆环厚度", EditorInfo.EditIndex.designer)]
        public LFixed Thickness
        {
            get;
            set;
        }

        [Action("是否检测与单位的碰撞", EditorInfo.EditIndex.coder)]
        public bool CheckUnit
        {
            get;
            set;
        }

        [Action("是否需要显示激活状态", EditorInfo.EditIndex.coder)]
        public bool IsUseActiveType
        {
            get;
            set;
        }

        //是否显示护盾特效上方血条
        [Action("是否显示护盾特效上方血条", EditorInfo.EditIndex.coder)]
        public bool IsShowLifeBar
        {
            get;
            set;
        }

        [Action("基础吸收伤害值", EditorInfo.EditIndex.coder)]
        public LFixed BaseAbsorbHitValue
        {
            get;
            set;
        }

        [Action("吸收伤害值卡牌效果", EditorInfo.EditIndex.coder)]
        public string AbsorbHitCardEffect
        {
            get;
            set;
        }
        /// <summary>
        /// Parsed form of AbsorbHitCardEffect with no Action attribute, so it is filled in by
        /// OnSave rather than edited directly.
        /// </summary>
        public List<int> AbsorbHitCardEIDL { get; set; }

        [Action("伤害阈值", EditorInfo.EditIndex.designer)]
        public int DamageThresholdValue
        {
            get;
            set;
        }

        [Action("伤害阈值卡牌效果", EditorInfo.EditIndex.coder)]
        public string DamageThresholdValueCardEffect
        {
            get;
            set;
        }
        /// <summary>
        /// Assigned from SetCardEffectToList in OnSave; it is null before the first save.
        /// </summary>
        public List<int> DamageThresholdValueCardEIDL { get; set; }

        [Action("盾牌吸收伤害给主人加血效果", EditorInfo.EditIndex.designer)]
        public string ShildCardEffect
        {
            get;
            set;
        }

        [Action("盾牌血量上限卡牌特效（填写卡牌效果id）", EditorInfo.EditIndex.designer)]
        public int ShildCardEffectID
        {
            get;
            set;
        }

        /// <summary>
        /// Built in OnSave from the ShildCardEffect text; the single ShildCardEffectID is kept
        /// apart and is not added to it.
        /// </summary>
        public List<int> ShildCardEffectList
        {
            get;
            set;
        }

        [Action("不判断Fire状态停止护盾（勾上不判断，默认判断）", EditorInfo.EditIndex.designer)]
        public bool NoUseFireStateUIClose
        {
            get;
            set;
        }

        [Action("召唤物使用主人的能量开盾", EditorInfo.EditIndex.designer)]
        public bool SummonUseParentPower
        {
            get;
            set;
        }

        [Action("召唤物使主人处于开盾状态", EditorInfo.EditIndex.designer)]
        public int ParentOnShield
        {
            get;
            set;
        }

        [Action("是否当做障碍物使用检测", EditorInfo.EditIndex.coder)]
        public bool IsObstacle
        {
            get;
            set;
        }

        [Action("盾牌位置（Pos)", EditorInfo.EditIndex.coder)]
        public string ShieldPos
        {
            get;
            set;
        }


        [Action("检测是否受天赋影响", EditorInfo.EditIndex.designer)]
        public bool TalentChange
        {
            get;
            set;
        }

        [Action("卡牌增加护盾血量", EditorInfo.EditIndex.designer)]
        public bool CardAddShieldHp
        {
            get;
            set;
        }

        public override void OnRead()
        {
            base.OnRead();
        }

        /// <summary>
        /// The base save runs first; the resource registration and list rebuilding follow it.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();

            // Each effect name is registered only if it is filled, so an empty Effect or
            // CardEffect adds nothing.
            AddRes(Effect);
            AddRes(CardEffect);

            // 获取护盾吸收时数值变化技能
            if (AbsorbHitCardEIDL == null)
            {
                // Whichever branch runs, the list is empty before parsing, so a blank
                // AbsorbHitCardEffect saves as an empty list with no ids left from an earlier
                // save.
                AbsorbHitCardEIDL = new List<int>();
            }
            else
            {
                AbsorbHitCardEIDL.Clear();
            }
            if (AbsorbHitCardEffect.Filled())
            {
                // A filled text replaces the cleared list with the one SplitToIntList(',')
                // returns, so the earlier list object is dropped rather than refilled.
                AbsorbHitCardEIDL = AbsorbHitCardEffect.SplitToIntList(',');
            }

            // 获取护盾激活计算时数值变化技能
            DamageThresholdValueCardEIDL = SetCardEffectToList(DamageThresholdValueCardEffect, DamageThresholdValueCardEIDL);

            //获取盾牌吸收时算数值变化卡牌效果
            if (ShildCardEffectList == null)
            {
                // Same empty-then-parse rule as AbsorbHitCardEIDL: a blank ShildCardEffect leaves
                // ShildCardEffectList empty.
                ShildCardEffectList = new List<int>();
            }
            else
            {
                ShildCardEffectList.Clear();
            }
            if(ShildCardEffect.Filled())
            {
                // The list parsed from the comma-separated ShildCardEffect text replaces the
                // cleared one.
                ShildCardEffectList = ShildCardEffect.SplitToIntList(',');
            }
        }

        /// <summary>
        /// Adds a filled resource name to mSkillRes and passes it to AddSkillEffectConfig; names
        /// that Filled rejects are skipped entirely.
        /// </summary>
        private void AddRes(string resName)
        {
            if (resName.Filled() == true)
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
