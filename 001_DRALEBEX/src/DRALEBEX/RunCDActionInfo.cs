/*
 * Holds settings for an action that runs a skill's cooldown: the skill id, the name of the
 * parameter that gives the caster, and a cooldown proportion as LFixed. opportunityExplain lists
 * one timing (1, the cooldown ran) and the two parameters it exposes: the target DescInfo and the
 * skill id.
 */
namespace DRALEBEX 
{
    [System.Serializable]
    public class RunCDActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public RunCDActionInfo()
        {
            mId = 2064; 
            SkillID = 0;
            Target = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] expain = new string[]
                {            
                    "时机：" ,
                    "1 : 运转CD成功触发",
                    "参数：",
                    "1 ：运转CD对象(DescInfo)" , 
                    "2 : 运转CD技能ID" ,
                };
                return expain;
            }
        }

        [Action("将要运转CD的技能ID", "designer", "SkillID", E_EditType.INPUT)]
        public int SkillID { get; set; }

        [Action("技能施放者", "designer", "Target", E_EditType.INPUT)]
        public string Target { get; set; }

        /// <summary>
        /// Unlike SkillID and Target, Percent gets no value in the constructor.
        /// </summary>
        [Action("CD比例", "designer", "Percent", E_EditType.INPUT)]
        public LFixed Percent { get; set; }
        #endregion

        /// <summary>
        /// Adds no resources; only the base save runs.
        /// </summary>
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
