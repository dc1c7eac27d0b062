/*
 * Stores the skill id and new ratio for changing a power-cost ratio. The label says an unset skill
 * id means the owning skill.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class ChangePowerCostRatioActionInfo : EditorInfoNew
    {		
		public ChangePowerCostRatioActionInfo()
        {
            mId = 1055;
        }
		
		public override string[] opportunityExplain
        {
            get
            {
                // The list holds one empty string, so no timings or parameters are described.
                string[] explain = new string[]
                {
					string.Empty
                };
                return explain;
            }
        }
		
		[Action("作用技能ID，默认本技能", "designer")]
        public int SkillID { get; set; }
		/// <summary>
		/// LFixed value with no constructor default.
		/// </summary>
		[Action("更改后的比例", "designer")]
        public LFixed Ratio { get; set; }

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
