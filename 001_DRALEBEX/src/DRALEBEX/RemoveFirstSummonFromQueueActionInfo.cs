/*
 * Holds the settings of an action that removes the first summon from a queue. Its one setting
 * names the parameter that gives the summon entity to remove. It has one timing, T_AfterInit (1),
 * which opportunityExplain lists.
 */
namespace DRALEBEX 
{
    [System.Serializable]
    public class RemoveFirstSummonFromQueueActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public RemoveFirstSummonFromQueueActionInfo()
        {
            mId = 3005;    
        }


        //时机
        public const int T_AfterInit = 1;

        /// <summary>
        /// Builds a new array on each read; the entry numbered 1 matches T_AfterInit.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {               
                string[] explain = new string[]
                {
                    "调用时机:" ,
                    "   1:T_AfterInit" ,
                };
                return explain;
            }
        }

        [Action("Get(SummonEntity)移除对象", "designer", "ParamRemoveEntity", E_EditType.INPUT)]
        public string ParamRemoveEntity { get; set; }

        #endregion

        public override void OnSave()
        {
            base.OnSave();
        }

        /// <summary>
        /// Filled names go into mSkillRes and to AddSkillEffectConfig; the rest are skipped.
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
