/*
 * Holds two visibility flags for an arrow-status action, one for the enemy side and one for the
 * player's own side, both false by default. It lists no timings or parameters, so
 * opportunityExplain returns an empty array. OnSave adds nothing beyond the base save.
 */
namespace DRALEBEX 
{
    [System.Serializable]
    public class SetArrowStatusActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public SetArrowStatusActionInfo()
        {
            mId = 3017;
            IsEnemyVisible = false;
            IsFriendsVisible = false;
        }

        /// <summary>
        /// 敌方是否可见
        /// </summary>
        [Action("是否敌方可见", "designer", "IsEnemyVisible", E_EditType.INPUT)]
        public bool IsEnemyVisible { get; set; }
        /// <summary>
        /// 己方是否可见
        /// </summary>
        [Action("是否己方可见", "designer", "IsFriendsVisible", E_EditType.INPUT)]
        public bool IsFriendsVisible { get; set; }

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
