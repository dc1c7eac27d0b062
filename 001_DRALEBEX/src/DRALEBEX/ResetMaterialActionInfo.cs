/*
 * Holds an editor action that has no settings beyond the mId set in its constructor.
 * opportunityExplain returns an empty array, and OnSave only runs the base save, so no resources
 * are registered.
 */
namespace DRALEBEX 
{
    [System.Serializable]
    public class ResetMaterialActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public ResetMaterialActionInfo()
        {
            mId = 1025;    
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
