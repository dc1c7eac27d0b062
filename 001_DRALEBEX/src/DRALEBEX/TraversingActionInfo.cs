/*
 * By its labels, gives a target the ability to pass through obstacles for a time: Target is a
 * DescInfo reference, SunkfenceCanStop says whether low walls still block it, and Time is how long
 * the ability lasts. opportunityExplain returns an empty array, so no trigger or parameter ids are
 * listed.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class TraversingActionInfo : EditorInfoNew 
    {
        public TraversingActionInfo ()
        {
            mId = 1030;
        }
        [ActionAttribute("获得穿越能力的目标(DescInfo 逻辑)", "coder", "Target", E_EditType.INPUT)]
        public string Target { get; set; }
        [ActionAttribute("矮墙能否阻挡他", "coder", "SunkfenceCanStop", E_EditType.INPUT)]
        public bool SunkfenceCanStop { get; set; }
        [ActionAttribute("持续时间", "coder", "Time", E_EditType.INPUT)]
        public LFixed Time { get; set; }    
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{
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
