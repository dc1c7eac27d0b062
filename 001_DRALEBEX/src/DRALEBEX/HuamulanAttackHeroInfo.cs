/*
 * Configures an attack passive tied to a buff: a target description, the buff id, a stack limit,
 * and a text list of buff ids that limits when it triggers, which OnSave parses into mCheckBuffs.
 * The constants T_HitTarget and T_FullLevel match trigger entries 1 and 2 in opportunityExplain.
 */
namespace DRALEBEX
{
    using UnityEngine;
    using System.Collections.Generic;
    [System.Serializable]
    public class HuamulanAttackHeroInfo : EditorInfoNew 
    {
        public const int T_HitTarget = 1;//命中目标添加buff
        public const int T_FullLevel = 2;//buff达到最大层级时
        /// <summary>
        /// Stays null until a save finds CheckBuffIDs filled; a save with an unfilled CheckBuffIDs
        /// leaves whatever the last such save stored.
        /// </summary>
        public List<int> mCheckBuffs;
        public HuamulanAttackHeroInfo ()
        {
            mId = 4014;
            TargetDesc = string.Empty;
            BuffId = 0;
            TierLimit = 0;
            CheckBuffIDs = string.Empty;
            mCheckBuffs = null;
        }
        [ActionAttribute("技能目标", "coder", "TargetDesc", E_EditType.INPUT)]
        public string TargetDesc { get; set; }
        [ActionAttribute("BuffId", "coder", "BuffId", E_EditType.INPUT)]
        public int BuffId { get; set; }
        [ActionAttribute("叠层数上限", "coder", "TierLimit", E_EditType.INPUT)]
        public int TierLimit { get; set; }
        [ActionAttribute("只有受击时添加的buffID是这个的时候才会触发", "coder", "CheckBuffIDs", E_EditType.INPUT)]
        public string CheckBuffIDs { get; set; }    
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{"时机：",
                                                 "1 命中目标添加buff",
                                                "2 buff达到最大层级时",
                                                 "参数：",
                                             };
                return explain;
             }	 
        }
        public override void OnSave()
        {
            base.OnSave();
            if(CheckBuffIDs.Filled())
            {
                // Calls SplitToIntList with no separator argument, unlike the ',' passed elsewhere
                // in these files.
                mCheckBuffs = CheckBuffIDs.SplitToIntList();
            }
        }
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
