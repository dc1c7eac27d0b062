/*
 * Describes a skill-replacement action: the target description, the id of the skill to replace,
 * the id of the replacing skill, and a flag for one extra explicit stop of the skill. Timing 1
 * fires when the replacement conditions are met and timing 2 when replacement completes, and
 * parameter 1 carries the replacement target.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 改变技能
    /// </summary>
    [Serializable]
    public class ChangeSkillActionInfo : EditorInfoNew
    {
        public ChangeSkillActionInfo()
        {
            mId = 2047;
            TargetDesc = string.Empty;
            // Both ids default to 0 and the target to an empty string, so an unedited instance
            // names skill id 0 on both sides.
            TargetSkillID = 0;
            ReplaceSkillID = 0;
            CallStopSkill = false;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机：",
                    "1 符合条件触发替换技能",
                    "2 替换完成",
                    "参数：",
                    "1 替换技能目标",
                };
                return explain;
            }
        }
         
        [Action("替换技能目标", "coder")]
        public string TargetDesc { get; set; }

        [Action("将被替换的技能ID", "coder")]
        public int TargetSkillID { get; set; }

        [Action("替换的技能ID", "coder")]
        public int ReplaceSkillID { get; set; }

        /// <summary>
        /// Defaults to false, so no extra stop is requested unless it is set.
        /// </summary>
        [Action("是否需要强调一次停止技能", "coder")]
        public bool CallStopSkill { get; set; }



        public override void OnSave()
        {
            base.OnSave();
        }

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
