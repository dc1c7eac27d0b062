/*
 * Holds up to three effect resources that are to be loaded before they are played. On save,
 * Effect1, Effect2 and Effect3 each pass through AddRes. Each filled name is added to mSkillRes
 * and handed to AddSkillEffectConfig; empty slots are skipped.
 */
namespace DRALEBEX 
{
    /// <summary>
    /// 提前特效、声音等资源播放
    /// </summary>
    [System.Serializable]
    public class ResourceLoadingActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public ResourceLoadingActionInfo()
        {
            mId = 2030;    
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

        [Action("Effect1", "artist", "Effect1", E_EditType.EFFECT)]
        public string Effect1 { get; set; }

        [Action("Effect2", "artist", "Effect2", E_EditType.EFFECT)]
        public string Effect2 { get; set; }

        [Action("Effect3", "artist", "Effect3", E_EditType.EFFECT)]
        public string Effect3 { get; set; }

        #endregion

        /// <summary>
        /// The base save runs first, then the effects are registered in slot order. A gap such as
        /// an empty Effect2 does not stop Effect3 from being registered.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            AddRes(Effect1);
            AddRes(Effect2);
            AddRes(Effect3);
        }

        private void AddRes(string resName)
        {
            // Calls Filled in its static form on StringExt.
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }            
        }
    }
}
