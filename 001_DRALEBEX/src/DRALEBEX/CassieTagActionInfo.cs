/*
 * Declares editor fields for a tag check: the buff id given by active use, the tag buff id to
 * check, and a cap on how many targets can be tagged. Its timing list documents only timing id 1,
 * a kill made while under the beneficial buff, and saving does nothing beyond the base class.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class CassieTagActionInfo : EditorInfoNew
    {
        public CassieTagActionInfo()
        {
            mId = 3018;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id",
                    "    id = 1 : 在增益buff下击杀时"
                };
                return explain;
            }
        }

        [Action("主动使用增益的BuffID", "coder")]
        public int InitiativeBuffID { get; set; }

        [Action("检测的标记buffID", "coder")]
        public int BuffID { get; set; }
        
        /// <summary>
        /// Stored as given; OnSave puts no range check on this count.
        /// </summary>
        [Action("最大标记目标数量", "coder")]
        public int MaxTargetCount { get; set; }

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
