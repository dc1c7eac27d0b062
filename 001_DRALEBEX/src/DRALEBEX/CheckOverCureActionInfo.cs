/*
 * Describes an action that checks a target for healing beyond what it can take, with one setting,
 * the target entity. Trigger 1 fires whenever there is overflow healing and trigger 2 fires on
 * overflow only once. Parameters 1 to 3 carry the target and the overflow amount as LFixed and as
 * int.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class CheckOverCureActionInfo : EditorInfoNew 
    {
        public CheckOverCureActionInfo ()
        {
            mId = 1061;
            TargetEntity = string.Empty;
        }
        [ActionAttribute("判定目标", "coder", "TargetEntity", E_EditType.INPUT)]
        public string TargetEntity { get; set; }    
        public override string[] opportunityExplain
        {
            get
            {
                // Parameters 2 and 3 are labelled with the same overflow amount in two numeric
                // types, so a consumer uses the id that matches the type it reads.
                string[] explain = new string[]{"时机id:",
                                                 "    id = 1 : 有溢出的治疗量时",
                                                 "   id = 2 : 有溢出的治疗量并且只触发一次",
                                                 "参数id:",
                                                 "    id = 1 : 作用的目标(desc)",
                                                 "    id = 2 : 溢出的值(Lfixed)",
                                                 "    id = 3 : 溢出的值(int)",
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
