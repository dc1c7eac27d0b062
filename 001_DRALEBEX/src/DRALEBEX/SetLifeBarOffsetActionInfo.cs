/*
 * Holds settings for offsetting or hiding a target's life bar. They are the target parameter name,
 * an offset in metres stored as a Serializable_Vector3, and a hide flag. Only the target name gets
 * a constructor default.
 */
namespace DRALEBEX 
{
    [System.Serializable]
    public class SetLifeBarOffsetActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public SetLifeBarOffsetActionInfo()
        {
            mId = 2065;   
            Target = string.Empty;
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

        [Action("作用目标(desc)", "coder", "Target", E_EditType.INPUT)]
        public string Target { get; set; }

        [Action("血条偏移（米）", "artist", "Offset", E_EditType.INPUT)]
        public Serializable_Vector3 Offset { get; set; }
        /// <summary>
        /// Converts Offset through Get on every read; no result is kept.
        /// </summary>
        public Vec3 Offset_V3 { get { return Offset.Get(); } }

        [Action("是否隐藏", "coder", "IsHide", E_EditType.INPUT)]
        public bool IsHide { get; set; }
        #endregion
    }

}
