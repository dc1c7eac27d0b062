/*
 * Holds the same range, maximum stun time and stun buff settings as the distance stun action
 * above. It derives from EditorInfo rather than EditorInfoNew and declares no trigger list, save
 * hook or input names. MaxRange also defaults to Fix.ToFix(250).
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class VertigoByDistanceOldActionInfo : EditorInfo 
    {
        public VertigoByDistanceOldActionInfo ()
        {
            mId = 2036;
            BuffID = 0;
            MaxRange = Fix.ToFix(250);
            MaxVertigoTime = LFixed.zero;
        }
        [ActionAttribute("最长距离，公式参数", "artist", "MaxRange", E_EditType.INPUT)]
        public LFixed MaxRange { get; set; }
        [ActionAttribute("最大晕眩时间", "artist", "MaxVertigoTime", E_EditType.INPUT)]
        public LFixed MaxVertigoTime { get; set; }
        [ActionAttribute("眩晕BuffID", "artist", "BuffID", E_EditType.INPUT)]
        public int BuffID { get; set; }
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
