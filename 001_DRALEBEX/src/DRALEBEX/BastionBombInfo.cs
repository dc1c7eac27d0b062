/*
 * Editor settings for an atom that captures a target for a bomb: a required lock target type,
 * starting at E_BastionBombEntity.NONE, plus help text. The text gives two timings, target found
 * alive or target missing or dead, and three parameters: the target, its logic position, and the
 * rotation from the start point to the target.
 */
using System;
using UnityEngine;


namespace DRALEBEX
{
    /// <summary>
    /// 爆破王炸捕获目标
    /// </summary>
    [Serializable]
    public class BastionBombInfo : EditorInfoNew
    {
        public BastionBombInfo()
            : base()
        {
            mId = 3045;
            LockTargetType = E_BastionBombEntity.NONE;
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
                        "   id = 2 : 目标的位置（Vec3 逻辑）",
                        "   id = 3 : 起始点到目标点的旋转(Rot)",
					};
                return result;
            }
        }

        [Action("锁定目标类型（必选）", "designer", "LockTargetType", E_EditType.ENUM)]
        public E_BastionBombEntity LockTargetType { get; set; }

        /// <summary>
        /// Adds nothing beyond the base save.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
        }
    }
}
