/*
 * Holds settings for a skill's border display on a target: the target parameter name, the skill
 * id, whether the border shows, and whether it may show together with the cooldown. By default the
 * border is on and the combined display is off. It lists no timings and has no save step of its
 * own.
 */
namespace DRALEBEX
{
    [System.Serializable]
    public class SetSkillBorderActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public SetSkillBorderActionInfo()
        {
            mId = 2066;  
            Target = string.Empty;
            SkillID = 0;
            IsShowBorder = true;
            IsShowBorderWithCD = false;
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

        [Action("作用的目标(desc)", "coder", "Target", E_EditType.INPUT)]
        public string Target { get; set; }

        [Action("作用的技能", "coder", "SkillID", E_EditType.INPUT)]
        public int SkillID { get; set; }

        [Action("是否开启Border", "coder", "IsShowBorder", E_EditType.INPUT)]
        public bool IsShowBorder { get; set; }

        [Action("是否开启Border并且可以和CD同时显示", "coder", "IsShowBorderWithCD", E_EditType.INPUT)]
        public bool IsShowBorderWithCD { get; set; }
        #endregion
    }

}
