/*
 * Editor settings for computing a knock-up direction from the target, the collider's logic
 * position and, per its label, the collider's facing, which is used to find the two side
 * directions. Timing 1 fires when the calculation is done, passing the target, the direction
 * (Vec3) and the distance between the two points (LFixed).
 */
using System;
using UnityEngine;


namespace DRALEBEX
{
    /// <summary>
    /// 计算击飞的方向
    /// </summary>
    [Serializable]
    public class CalculateBlowDirActionInfo : EditorInfoNew
    {
        public CalculateBlowDirActionInfo()
            : base()
        {
            mId = 2024;
            DescTarget = string.Empty;
            OriginCenter = string.Empty;
        }

		public override string[] opportunityExplain
		{
			get
			{
                string[] result = new string[]
					{
						"时机id:",
                        "    1 : 计算完成时触发",
						"参数id:",
                        "    1 : 作用的目标(desc)",
                        "    2 : 计算的方向(Vec3)",
                        "    3 : 两点距离(LFixed)",
					};
				return result;
			}
		}

        [Action("被击飞的目标", "coder", "DescTarget", E_EditType.INPUT)]
        public string DescTarget { get; set; }

		[Action("碰撞体的逻辑位置", "coder", "OriginCenter", E_EditType.INPUT)]
		public string OriginCenter { get; set; }

        /// <summary>
        /// Not set by the constructor, so it starts null.
        /// </summary>
        [Action("碰撞体的朝向，用于计算两侧的方向", "coder", "OriginDir", E_EditType.INPUT)]
        public string OriginDir { get; set; }
    }
}
