/*
 * Identifies the falcon to hide by the dynamic index IndexID. Its help text is an empty array, so
 * no trigger or parameter ids are documented. OnSave only runs the base save.
 */
namespace DRALEBEX
{
    using System;

    [Serializable]
    public class FalconHideActionInfo : EditorInfoNew
    {
        public FalconHideActionInfo()
        {
            mId = 3020;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                };
                return arr;
            }
        }

        #endregion

        public override void OnSave()
        {
            base.OnSave();
        }

        /// <summary>
        /// Adds a name to mSkillRes and the effect config only when Filled() accepts it.
        /// </summary>
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        #region 内部生成属性
        [ActionAttribute("隐藏的鹰动态索引ID", "coder")]
        public int IndexID { get; set; }
        #endregion
    }
}
