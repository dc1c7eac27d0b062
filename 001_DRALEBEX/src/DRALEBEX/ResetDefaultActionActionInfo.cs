/*
 * Holds an action that resets to a default action. It has no editable parameters and only the
 * timing T_Finish (1), which opportunityExplain describes as the moment the reset completes.
 */
namespace DRALEBEX
{
    [System.Serializable]
    public class ResetDefaultActionActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public ResetDefaultActionActionInfo()
        {
            mId = 1069;
        }

        //时机
        public const int T_Finish = 1;


        public override string[] opportunityExplain
        {
            get
            {                
                string[] explain = new string[]
                {
                    "时机 1 重置动作完成时" ,
                    "参数"                         
                };
                return explain;
            }
        }


        #region 参数
       
        #endregion
        #endregion

        /// <summary>
        /// Adds no resources; only the base save runs.
        /// </summary>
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
