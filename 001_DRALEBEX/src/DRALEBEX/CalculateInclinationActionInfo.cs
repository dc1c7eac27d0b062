/*
 * Editor settings for measuring the angle between two targets, Desc1 and Desc2, both starting
 * empty. Timing 1 fires once the angle is computed, passing the angle as an int and the two
 * targets as parameters 1 to 3.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 计算两个目标之间的夹角
    /// </summary>
    [Serializable]
    public class CalculateInclinationActionInfo : EditorInfoNew
    {
        public CalculateInclinationActionInfo()
            : base()
        {
            mId = 2068;
            Desc1 = string.Empty;
            Desc2 = string.Empty;
        }

		public override string[] opportunityExplain
		{
			get
			{
                string[] result = new string[]
					{
						"时机id：",
                        "    id = 1 : 计算完成",
						"参数id：",
                        "    id = 1 : 两个目标之间的夹角（int）",
                        "    id = 2 : 目标1",
                        "    id = 3 : 目标2",
                        
					};
				return result;
			}
		}

        [Action("目标1", "coder", "Desc1", E_EditType.INPUT)]
        public string Desc1 { get; set; }

        [Action("目标2", "coder", "Desc2", E_EditType.INPUT)]
        public string Desc2 { get; set; }
    }
}
