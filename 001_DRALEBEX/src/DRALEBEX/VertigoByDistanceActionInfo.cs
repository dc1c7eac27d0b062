/*
 * Configures a stun that depends on distance: MaxRange is a parameter of the formula,
 * MaxVertigoTime is the maximum stun time, and BuffID is the stun buff. ID_MoveDis and ID_Target
 * name the inputs for the distance the bullet moved (LFixed) and the target hit (DescInfo).
 * opportunityExplain returns a single empty string.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class VertigoByDistanceActionInfo : EditorInfoNew 
    {
        public VertigoByDistanceActionInfo ()
        {
            mId = 2035;
            MaxVertigoTime = LFixed.zero;
            BuffID = 0;	
            // MaxRange starts at Fix.ToFix(250) and MaxVertigoTime at zero; the two input names
            // are left unset.
            MaxRange = Fix.ToFix(250);
        }
        [ActionAttribute("最长距离，公式参数", "artist", "MaxRange", E_EditType.INPUT)]
        public LFixed MaxRange { get; set; }
        [ActionAttribute("最大晕眩时间", "artist", "MaxVertigoTime", E_EditType.INPUT)]
        public LFixed MaxVertigoTime { get; set; }
        [ActionAttribute("眩晕BuffID", "artist", "BuffID", E_EditType.INPUT)]
        public int BuffID { get; set; }
        [ActionAttribute("(In:LFixed)子弹移动距离", "artist", "ID_MoveDis", E_EditType.INPUT)]
        public string ID_MoveDis { get; set; }
        [ActionAttribute("(In:DescInfo)受击目标", "artist", "ID_Target", E_EditType.INPUT)]
        public string ID_Target { get; set; }    
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{
                                                 string.Empty
                                             };
                return explain;
             }	 
        }
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
                ID_MoveDis = string.Empty;
                ID_Target = string.Empty;
            }
        }
    }
}
