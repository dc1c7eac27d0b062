/*
 * Holds the editor options for an action that adds buffs to a target: who receives them, values
 * handed down from a parent action, the stack count, and three sources of IDs (buff IDs,
 * card-effect IDs and talent IDs). On save the three ID strings are parsed into BuffList,
 * BuffCardList and TalentList. The resources those IDs refer to are then registered: effect names
 * of buffs found in the X_Buff table go through AddRes, and card-effect and talent resources go
 * through base-class helpers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TBL;
using X_Buff = TBL.X_Buff;

namespace DRALEBEX
{
    [Serializable]
    public class CommonAddBuffInfo : EditorInfoNew
    {
        public CommonAddBuffInfo()
        {
            // Action-type id 1003, different from the other classes in this document.
            mId = 1003;
            BuffTarget = string.Empty;
            TransTarget = string.Empty;

            BuffIDList = string.Empty;
            SuperpositionStrengthenPercent = 0;
            // All three lists start out non-null; this matters because SaveBuffList calls
            // BuffList.Clear() without a null check.
            BuffList = new List<int>();
            TargetValueAdd = false;
            BuffCardEffect = string.Empty;
            TalentIDList = string.Empty;
            TalentList = new List<int>();
            BuffCardList = new List<int>();
        }

        /// <summary>
        /// Returns the trigger ids followed by the parameter ids. Unlike the other classes here,
        /// there is no blank separator entry between the two groups.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {

                //需要达到什么条件才执行
                string[] explains =
                {
                    "时机id:",
                    "   1 : 添加Buff完成后触发",
                    "   2 : 添加Buff完成后触发(目标是英雄类型)",

                    //需要返回什么参数
                    "参数id:",
                    "   1 : 作用的目标(desc)",
                    "  2 : 作用的目标位置",
                    "  3 : 传递的目标(desc)"

                 
                };

                return explains;
            }
        }

        [Action("buff目标(Desc 逻辑)", "coder", "BuffTarget", E_EditType.INPUT)]
        public string BuffTarget
        {
            get;
            set;
        }

        [Action("传递的目标(Desc 逻辑)", "coder", "TransTarget", E_EditType.INPUT)]
        public string TransTarget
        {
            get;
            set;
        }

        [Action("对同一个单位伤害间隔", "coder", "DamageInterval", E_EditType.INPUT)]
        public LFixed DamageInterval
        {
            get;
            set;
        }

        [Action("从父原子获取的数值 (int 逻辑)", "coder", "TargetValue", E_EditType.INPUT)]
        public string TargetValue
        {
            get;
            set;
        }

        [Action("从父原子获取的数值 (LFixed)", "coder", "TargetValueFixed", E_EditType.INPUT)]
        public string TargetValueFixed
        {
            get;
            set;
        }

        [Action("逃跑buff所需的逃跑点 (Vec3 逻辑)", "coder", "EscapePoint", E_EditType.INPUT)]
        public string EscapePoint
        {
            get;
            set;
        }

        [Action("buff叠加层数(int 逻辑)", "designer", "BuffOverlying", E_EditType.INPUT)]
        public string BuffOverlying
        {
            get;
            set;
        }

        [Action("数值是否添加在基础值上","designer", "TargetValueAdd", E_EditType.INPUT)]
        public bool TargetValueAdd
        {
            get;
            set;
        }

        [Action("添加的buff列表", "designer", "BuffIDList", E_EditType.INPUT)]
        public string BuffIDList
        {
            get;
            set;
        }

        [Action("添加的buff卡牌效果列表", "designer", "BuffCardEffect", E_EditType.INPUT)]
        public string BuffCardEffect
        {
            get;
            set;
        }

        [Action("Buff叠加增强百分比（0-100整数）", "designer", "SuperpositionStrengthenPercent", E_EditType.INPUT)]
        public int SuperpositionStrengthenPercent
        {
            get;
            set;
        }

        [Action("天赋添加的buff效果（多个天赋ids）", "designer", "TalentIDList", E_EditType.INPUT)]
        public string TalentIDList
        {
            get;
            set;
        }

        [Action("固定数值衰减比例", "coder", "FixedValueDampingRatio", E_EditType.INPUT)]
        public LFixed FixedValueDampingRatio
        {
            get;
            set;
        }

        public List<int> BuffList
        {
            get;
            set;
        }

        public List<int> BuffCardList
        {
            get;
            set;
        }

        public List<int> TalentList
        {
            get;
            set;
        }
        [Action("死亡的时候不移除", "designer", "DontRemoveByDead", E_EditType.INPUT)]
        public bool DontRemoveByDead
        {
            get;
            set;
        }

        public override void OnSave()
        {
            base.OnSave();
            SaveBuffList();
        }

        /// <summary>
        /// BuffList is cleared in place, then replaced by the parsed list when BuffIDList is
        /// filled. IDs missing from X_Buff.Data.map stay in BuffList but register no resource. For
        /// example, IDs 10 and 99 where only 10 is in the table give BuffList [10, 99] and a single
        /// AddRes call with buff 10's atr_effect.
        /// </summary>
        private void SaveBuffList()
        {
            BuffList.Clear();
            if (BuffIDList.Filled())
            {
                // Config table keyed by buff id, fetched once before the loop.
                var allBuffConfig = X_Buff.Data.map;
                BuffList = BuffIDList.SplitToIntList();
                for (int i = 0; i < BuffList.Count; i++)
                {
                    int buffId = BuffList[i];
                    // Only IDs present in the table are looked up, so unknown IDs are passed over
                    // without a lookup.
                    if (allBuffConfig.ContainsKey(buffId))
                    {
                        X_Buff.Data.Values cfg = allBuffConfig[buffId];
                        // The buff's atr_effect goes through AddRes, so an empty effect name
                        // registers nothing.
                        AddRes(cfg.atr_effect);
                    }
                }
            }

            // The card and talent lists are replaced by new instances on every save, so contents
            // from an earlier save never carry over.
            BuffCardList = new List<int>();
            if (BuffCardEffect.Filled())
            {
                BuffCardList = BuffCardEffect.SplitToIntList();
                // The resource helper is called only when parsing produced at least one ID.
                if (BuffCardList.Count > 0)
                {
                    AddCardEffectBuffRes(BuffCardList);
                }
            }
            TalentList = new List<int>();
            if (TalentIDList.Filled())
            {
                TalentList = TalentIDList.SplitToIntList();
                // Same rule as for card effects: talent resources are registered only for a
                // non-empty parse result.
                if (TalentList.Count > 0)
                {
                    AddTalentBuffRes(TalentList);
                }
            }
        }

        /// <summary>
        /// Adds a filled resource name to mSkillRes and to the effect config; unfilled names are
        /// skipped.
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
