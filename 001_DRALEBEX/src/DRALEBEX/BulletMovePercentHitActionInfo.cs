/*
 * Configures damage scaled by how far a bullet flew as a share of its maximum distance.
 * MoveDisHitPart holds the distance-percent and damage-ratio table as text, and OnSave turns it
 * into MoveDisInfos, one LFixed list per comma-separated group. MovePercent names the value read
 * from the parent atom. The help text gives one timing, after calculation, with target and damage
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 子弹飞行距离占最大值的百分比计算目标的伤害值
    /// </summary>
    [Serializable]
    public class BulletMovePercentHitActionInfo : EditorInfoNew
    {
        public BulletMovePercentHitActionInfo()
            : base()
        {
            mId = 2004;

            DescTarget = string.Empty;
            MovePercent = string.Empty;
            MoveDisHitPart = string.Empty;
            BuffId = 0;
        }

		public override string[] opportunityExplain
		{
			get
			{
                string[] result = new string[]
					{
						"时机id:",
						"   id = 1 : 计算完成后"
,						string.Empty,
						"参数id:",
						"   id = 1 : 目标(Desc)",
                        "   id = 2 : 伤害值(LFixed)"
					};

				return result;
			}
		}

		[Action("目标(Desc)", "coder", "DescTarget", E_EditType.INPUT)]
		public string DescTarget { get; set; }

		[Action("从父原子获取的距离百分比", "coder", "MovePercent", E_EditType.INPUT)]
		public string MovePercent { get; set; }
        
		[Action("飞行距离的百分比和动态伤害比例", "designer", "MoveDisHitPart", E_EditType.INPUT)]
		public string MoveDisHitPart { get; set; }

        /// <summary>
        /// Not set by the constructor. OnSave creates it when it is null and clears it otherwise,
        /// so every save rebuilds it from scratch.
        /// </summary>
        public List<List<LFixed>> MoveDisInfos { get; set; }
        
        [Action("动态伤害的BuffID", "designer", "BuffId", E_EditType.INPUT)]
        public int BuffId { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            if (MoveDisInfos == null)
            {
                MoveDisInfos = new List<List<LFixed>>();
            }
            else
            {
                MoveDisInfos.Clear();
            }

            if (MoveDisHitPart.Filled())
            {
                // Empty groups between commas are dropped, but an empty piece between '|' is kept
                // and goes to double.Parse like any other value.
                string[] strArr = MoveDisHitPart.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (strArr.Length > 0)
                {
                    // Walks the groups from last to first, so MoveDisInfos holds them in reverse:
                    // "10|0.5,20|1" gives [[20,1],[10,0.5]].
                    for (int j = strArr.Length - 1; j > -1; j--)
                    {
                        List<LFixed> list = new List<LFixed>();
                        string[] strArr1 = strArr[j].Split(new char[] { '|' });
                        for (int k = 0, max = strArr1.Length; k < max; k++)
                        {
                            string item = strArr1[k];
                            // A non-numeric value throws FormatException and stops the save
                            // part-way through. Values always use '.' as the decimal separator.
                            list.Add(Fix.ToFix(double.Parse(item, CultureInfo.InvariantCulture)));
                        }
                        MoveDisInfos.Add(list);
                    }
                }
            }
        }
	}
}
