/*
 * Holds the damage settings of the timed bomb: the target, a damage buff, a circle center and
 * radius, and coefficients that raise damage with distance and with the target's lost HP. Talents
 * can change the lost-HP coefficient, and HPAbs switches to the absolute amount of lost HP. OnSave
 * rebuilds LossHpCoefficientTalentIDList from its text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    //死亡计时炸弹Damage原子
    [System.Serializable]
    public class DeathCountDemageActionInfo : EditorInfoNew
    {
        /// <summary>
        /// LossHpCoefficientTalent and its id list are not set here, so the list stays null until
        /// the first OnSave.
        /// </summary>
        public DeathCountDemageActionInfo()
        {
            mId = 3025;
            Target = string.Empty;
            BuffID = 0;
            CircleCenter = string.Empty;
            CircleRadius = LFixed.zero;
            DistanceCoefficient = LFixed.zero;
            LossHpCoefficient = LFixed.zero;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // The help text notes that with no follow target, the effect position is an
                // absolute position.
                string[] arr = new string[]
                {
                    "时机id:",
                        "   id = 1 : 计算完成",
                    "参数id:",
                    "说明：",
                    "   当没有跟随目标时，特效位置为绝对位置。"
                };
                return arr;
            }
        }

        [Action("伤害目标(Desc 逻辑)", EditorInfo.EditIndex.coder)]
        public string Target
        {
            get;
            set;
        }
        
        [Action("伤害BuffID", EditorInfo.EditIndex.artist)]
        public int BuffID
        {
            get;
            set;
        }

        [Action("圆心(V3 逻辑)", EditorInfo.EditIndex.coder)]
        public string CircleCenter
        {
            get;
            set;
        }

        [Action("伤害半径", EditorInfo.EditIndex.designer)]
        public LFixed CircleRadius
        {
            get;
            set;
        }

        //距离增伤倍数
        [Action("距离增伤倍数", EditorInfo.EditIndex.designer)]
        public LFixed DistanceCoefficient
        {
            get;
            set;
        }

        //损失生命增伤系数
        [Action("损失生命增伤系数", EditorInfo.EditIndex.designer)]
        public LFixed LossHpCoefficient
        {
            get;
            set;
        }

        [Action("损失生命增伤系数 天赋", EditorInfo.EditIndex.designer)]
        public string LossHpCoefficientTalent
        {
            get;
            set;
        }

        /// <summary>
        /// Derived from LossHpCoefficientTalent on save; it has no Action attribute and is not
        /// edited directly.
        /// </summary>
        public List<int> LossHpCoefficientTalentIDList
        {
            get;
            set;
        }

        /// <summary>
        /// When set, the label says lost HP is used as an absolute amount.
        /// </summary>
        [Action("使用已损失生命值绝对值)", EditorInfo.EditIndex.coder)]
        public bool HPAbs
        {
            get;
            set;
        }
        public override void OnSave()
        {
            base.OnSave();

            if (LossHpCoefficientTalentIDList == null)
            {
                LossHpCoefficientTalentIDList = new List<int>();
            }
            else
            {
                // Clearing first means a blank talent text saves as an empty list.
                LossHpCoefficientTalentIDList.Clear();
            }
            if (LossHpCoefficientTalent.Filled())
            {
                // No separator is passed, so SplitToIntList's default applies, as in the summon
                // count list.
                LossHpCoefficientTalentIDList = LossHpCoefficientTalent.SplitToIntList();
            }
        }
    }
}
