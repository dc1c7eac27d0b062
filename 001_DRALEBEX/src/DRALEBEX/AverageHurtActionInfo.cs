/*
 * Holds the settings of an editor action: a target description and a fixed duration, plus a fixed
 * table of trigger and parameter ids. The constants below give in code the same ids that
 * opportunityExplain lists as text, so the two must change together.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class AverageHurtActionInfo : EditorInfoNew 
    {
        /// <summary>
        /// Trigger id 1, fired when the calculation is over; it matches the "id = 1" line under 时机
        /// in opportunityExplain.
        /// </summary>
        public const int T_CalOver = 1;//计算完成时
        public const int ID_HurtValue = 1;// 免伤总值(int)
        public const int ID_TargetDesc = 2;// 目标(DescInfo)
        public AverageHurtActionInfo ()
        {
            // Sets the inherited mId field; TargetDesc starts empty and DuringTime starts at zero.
            mId = 4015;
            TargetDesc = string.Empty;
            DuringTime = LFixed.zero;
        }
        [ActionAttribute("技能承受者", "coder", "TargetDesc", E_EditType.INPUT)]
        public string TargetDesc { get; set; }
        [ActionAttribute("固定时间", "coder", "DuringTime", E_EditType.INPUT)]
        public LFixed DuringTime { get; set; }    
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{"时机",
                                                "id = 1,计算完成时",
                                                "参数",
                                                "id = 1,免伤总值(int)",
                                                "id = 2,目标(DescInfo)",
                                             };
                return explain;
             }	 
        }
        public override void OnSave()
        {
            base.OnSave();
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
