/*
 * Holds the editor settings of a remove-buff action: a target description, a comma-separated text
 * of buff ids, and a flag for removing every buff that shares an id. The id text lives in
 * RemoveBuffs and becomes the integer list RemoveBuffsIDList, either on save or when
 * GetRemoveBuffs finds the list null.
 */
using System.Collections.Generic;

namespace DRALEBEX 
{
    [System.Serializable]
    public class RemoveBuffActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public RemoveBuffActionInfo()
        {
            mId = 2007;    
            DescTarget = string.Empty;            
            RemoveBuffs = string.Empty;
            // The list starts empty and not null, so GetRemoveBuffs returns it as is until
            // something sets it to null.
            RemoveBuffsIDList = new System.Collections.Generic.List<int> ();
            IsRemoveAll = false;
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

        [Action("作用者信息(Desc)", "designer", "DescTarget", E_EditType.INPUT)]
        public string DescTarget { get; set; }

        [Action("移除的buff列表", "designer", "RemoveBuffs", E_EditType.INPUT)]
        public string RemoveBuffs { get; set; }

        [Action("是否清楚同一个id的全部buff", "designer", "IsRemoveAll", E_EditType.INPUT)]
        public bool IsRemoveAll { get; set; }
        
        #endregion

        public System.Collections.Generic.List<int> RemoveBuffsIDList { get; set; }

        /// <summary>
        /// Parses RemoveBuffs only when the list is null, and otherwise returns the existing list
        /// even if RemoveBuffs has changed since. Empty entries are dropped, so "3,,5" yields [3,
        /// 5]. A non-numeric entry makes int.Parse throw.
        /// </summary>
        public System.Collections.Generic.List<int> GetRemoveBuffs()
        {
            if(null == RemoveBuffsIDList)
            {
                RemoveBuffsIDList = new System.Collections.Generic.List<int>();
                string[] split = RemoveBuffs.Split(new char[]{ ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0, imax = split.Length; i < imax; i++)
                {
                    string idText = split[ i ];
                    RemoveBuffsIDList.Add(int.Parse(idText));
                }
            }
            return RemoveBuffsIDList;
        }

        /// <summary>
        /// Runs the base save, then rebuilds the id list. When RemoveBuffs is not filled the list
        /// is left empty; otherwise it is replaced with the list SplitToIntList returns.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            if (null == RemoveBuffsIDList)
            {
                RemoveBuffsIDList = new List<int>();
            }
            else
            {
                RemoveBuffsIDList.Clear();
            }

            if (RemoveBuffs.Filled())
            {
                RemoveBuffsIDList = RemoveBuffs.SplitToIntList(',');
            }
        }

        /// <summary>
        /// Adds a filled resource name to the base class's mSkillRes and passes it to
        /// AddSkillEffectConfig; names for which Filled is false are skipped.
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
