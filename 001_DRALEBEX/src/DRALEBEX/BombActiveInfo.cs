/*
 * Editor settings for an atom that triggers the skill ActiveSkillId, which starts at 0 though its
 * label marks it required. The help text lists one timing, target found alive, and one parameter,
 * the target.
 */
using System;
using UnityEngine;


namespace DRALEBEX
{
    [Serializable]
    public class BombActiveInfo : EditorInfoNew
    {
        public BombActiveInfo()
            : base()
        {
            mId = 3047;
            ActiveSkillId = 0;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] result = new string[]
					{
                        "时机id:",
                        "   id = 1 : 查找到目标(目标存活)",
                        "参数id:",
                        "   id = 1 : 目标",
					};
                return result;
            }
        }

        [Action("触发技能（必填）", "designer", "ActiveSkillId", E_EditType.INPUT)]
        public int ActiveSkillId { get; set; }

        /// <summary>
        /// Only the base save runs.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
        }
    }
}
