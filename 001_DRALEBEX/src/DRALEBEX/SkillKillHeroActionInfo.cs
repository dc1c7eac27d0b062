/*
 * Configures a check fired when a skill kills a hero. DeadMsgParm names the kill information
 * passed from the parent action, and TriggerSkill is a comma-separated list of skill ids that
 * OnSave parses into TriggerSkillList. The one trigger fires when the killer is the user of this
 * passive, and it passes that user as parameter 1.
 */
namespace DRALEBEX
{
    using UnityEngine;
    using System.Collections.Generic;
    [System.Serializable]
    public class SkillKillHeroActionInfo : EditorInfoNew 
    {
        public SkillKillHeroActionInfo ()
        {
            mId = 2037;
            DeadMsgParm = string.Empty;
            TriggerSkillList = new List<int>();
            TriggerSkill = string.Empty;
        }
        [ActionAttribute("技能击杀信息(父原子传递)", "coder", "DeadMsgParm", E_EditType.INPUT)]
        public string DeadMsgParm { get; set; }
        [ActionAttribute("指定击杀的技能列表(可为空)", "coder", "TriggerSkill", E_EditType.INPUT)]
        public string TriggerSkill { get; set; }

        public List<int> TriggerSkillList { get; set; }
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{"时机id：",
                                                 "    id = 1 : 击杀者和被动原子使用者等同触发",
                                                 "参数id：",
                                                 "    id = 1 : 被动原子使用者",
                                             };
                return explain;
             }	 
        }
        public override void OnSave()
        {
            base.OnSave();
            if(TriggerSkillList == null)
            {
                TriggerSkillList = new List<int>();
            }

            // Clearing before parsing means an empty TriggerSkill, which its label allows, saves
            // as an empty list.
            TriggerSkillList.Clear();

            if(TriggerSkill.Filled())
            {
                TriggerSkillList = TriggerSkill.SplitToIntList(',');
            }
        }
    }
}
