/*
 * Editor settings for an atom keyed to the target description LockTarget, which starts empty
 * though its label marks it required. The help text gives timing 1 for a living target found,
 * timing 2 for no target or a dead one, and parameter 1 as the target.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 锁定目标
    /// </summary>
    [Serializable]
    public class BombExitHidingInfo : EditorInfoNew
    {
        public BombExitHidingInfo()
            : base()
        {
            mId = 3046;
            LockTarget = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] result = new string[]
					{
						"时机id:",
						"   id = 1 : 查找到目标(目标存活)",
						"   id = 2 : 找不到目标或者目标死亡",
						"参数id:",
						"   id = 1 : 目标",
					};
                return result;
            }
        }

        [Action("目标（必填）", "designer", "LockTarget", E_EditType.INPUT)]
        public string LockTarget { get; set; }

        public override void OnSave()
        {
            base.OnSave();
        }
    }
}
