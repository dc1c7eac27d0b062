/*
 * Holds the settings for a step with ID 3012 that picks a material by number for a summon, which
 * is taken from a DescInfo. It has no output parameters, and saving defers to the base class.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class SetYingMaterialsActionInfo : EditorInfoNew
    {
        /// <summary>
        /// The label gives the allowed range as 0–2. The constructor starts it at 0, and nothing in
        /// this class enforces the range.
        /// </summary>
        [ActionAttribute("要设置的材质编号0-2", "coder", "materialID", DRALEBEX.E_EditType.INPUT)]
        public int materialID { get; set; }

        /// <summary>
        /// Unlike most string fields in these classes, this one is not set by the constructor, so
        /// it starts as null.
        /// </summary>
        [ActionAttribute("Get召唤物DescInfo", "coder", "paramSummon", DRALEBEX.E_EditType.INPUT)]
        public string paramSummon { get; set; }
        
        public SetYingMaterialsActionInfo()
        {
            mId = 3012;
            materialID = 0;
        }
        public override string[] opportunityExplain
        {
            get
            {
                // A single line telling the editor that this step produces no output parameters.
                string[] s = new string[]{
                    "没有输出参数",
                };
                return s;
            }
        }

        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
