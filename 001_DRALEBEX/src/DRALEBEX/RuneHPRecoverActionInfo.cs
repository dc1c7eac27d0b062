/*
 * Holds an editor action with no settings beyond its mId. opportunityExplain returns an empty
 * array, and OnSave only runs the base save, so nothing is added to mSkillRes.
 */
namespace DRALEBEX 
{
    [System.Serializable]
    public class RuneHPRecoverActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public RuneHPRecoverActionInfo()
        {
            mId = 4003;    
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
