/*
 * Holds settings for writing up to two named integer values into either the skill status or the
 * skill context, as chosen by statusOrContext. It also holds a summon parameter and a flag that
 * pauses that summon's AI. The constructor sets statusOrContext to true, sets StartEventID to -1,
 * leaves the summon AI running, and sets the second name to empty with a value of 0. OnSave
 * registers nothing.
 */
namespace DRALEBEX 
{
    [System.Serializable]
    public class SetStatusActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public SetStatusActionInfo()
        {
            mId = 3011;
            statusOrContext = true;
            StartEventID = -1;
            SetSummonAIPause = false;

            propertyName2 = string.Empty;
            intValue2 = 0;
        }

        public override string[] opportunityExplain
        {
            get
            {                
                string[] explain = new string[]
                {                    
                };
                return explain;
            }
        }

        [Action("设置到SkillStatus还是设置在SkillContext", "coder", "statusOrContext", E_EditType.INPUT)]
        public bool statusOrContext { get; set; }

        /// <summary>
        /// Unlike propertyName2, the first name and value get no constructor default, so
        /// propertyName starts null and intValue starts at 0.
        /// </summary>
        [Action("Get设置的动态遍历名", "coder", "propertyName", E_EditType.INPUT)]
        public string propertyName { get; set; }

        [Action("设置的值", "coder", "intValue", E_EditType.INPUT)]
        public int intValue { get; set; }

        [Action("Get设置的动态遍历名2", "coder", "propertyName2", E_EditType.INPUT)]
        public string propertyName2 { get; set; }

        [Action("设置的值2", "coder", "intValue2", E_EditType.INPUT)]
        public int intValue2 { get; set; }

        /// <summary>
        /// Holds the parameter name of the summon; SetSummonAIPause acts on the summon this
        /// resolves to.
        /// </summary>
        [Action("Get召唤物DescInfo", "coder", "paramSummon", E_EditType.INPUT)]
        public string paramSummon { get; set; }


        [Action("是否把召唤物AI停掉", "coder", "SetSummonAIPause", E_EditType.INPUT)]
        public bool SetSummonAIPause { get; set; }

        #endregion

        public override void OnSave()
        {
            base.OnSave();
        }

        /// <summary>
        /// Filled names go into mSkillRes and to AddSkillEffectConfig.
        /// </summary>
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
