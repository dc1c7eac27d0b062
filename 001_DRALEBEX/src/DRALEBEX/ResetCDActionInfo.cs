/*
 * Holds settings for a cooldown-reset action: whether all cooldowns are reset, whether cooldown
 * timing is stopped, and one target skill id. The constructor starts these at false, false and 0.
 * It lists no timings or parameters, so opportunityExplain returns an empty array.
 */
namespace DRALEBEX 
{
    [System.Serializable]
    public class ResetCDActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public ResetCDActionInfo()
        {
            mId = 2009;    
            ResetAllCD = false;
            IsStopCD = false;
            TargetSkillID = 0;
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

        [Action("是否重置所有CD", "coder", "ResetAllCD", E_EditType.INPUT)]
        public bool ResetAllCD { get; set; }

        [Action("是否停止CD计时", "coder", "IsStopCD", E_EditType.INPUT)]
        public bool IsStopCD { get; set; }

        [Action("指定某个技能", "coder", "TargetSkillID", E_EditType.INPUT)]
        public int TargetSkillID { get; set; }
        #endregion
    }
}
