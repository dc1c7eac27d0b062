/*
 * Holds one selector index, starting at 0, for an action that sets a selection index on the
 * context. It lists no timings or parameters, and OnSave only runs the base save.
 */
namespace DRALEBEX
{
    [System.Serializable]
    public class SetContextSelectIdxActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public SetContextSelectIdxActionInfo()
        {
            mId = 2050;                        
            SelectTypeIndex = 0;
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

        /// <summary>
        /// A plain int with no range check here; any value, including a negative one, is stored as
        /// entered.
        /// </summary>
        [Action("选择器索引", "coder", "SelectTypeIndex", E_EditType.INPUT)]
        public int SelectTypeIndex { get; set; }
        #endregion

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
