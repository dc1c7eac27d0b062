/*
 * Holds the settings of a last-hit action: the target, two buff ids chosen by whether the target
 * has a filter buff, and a text list of extra buff types. OnSave turns the BuffType text into the
 * integer list BuffTypes. The constants number the single end timing and its target parameter.
 */
using UnityEngine;
using System.Collections.Generic;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
    [System.Serializable]
    public class LastHitActionActionInfo : EditorInfoNew {
		public const int T_LastHitEnd = 1;					//结束时

		public const int ID_TargetEntity = 1;			//作用目标

		/// <summary>
		/// Has no Action attribute and is set only in OnSave, parsed from BuffType by
		/// SplitToIntList.
		/// </summary>
		public List<int> BuffTypes;

		public LastHitActionActionInfo()
		{
			mId = 1070;
			TargetEntity = string.Empty;
			BuffType = string.Empty;
			// DeadBuffSpecially is not set here and starts at zero, like DeadBuffNormaly.
			DeadBuffNormaly = 0;
		}

		public override string[] opportunityExplain
		{
			get
			{
				string[] strs = new string[]
				{
					"时机",
					"1 补刀完成时",
					"参数",
					"1 补刀作用的目标(KernalEntity)",
				};
				return strs;
			}
		}

        /// <summary>
        /// 增加额外的buff类型
        /// </summary>
        [Action("buff类型", "coder", "BuffType", E_EditType.INPUT)]
        public string BuffType { get; set; }

		[Action("如果目标没有过滤buff则添加这个", "coder", "DeadBuffNormaly", E_EditType.INPUT)]
		public int DeadBuffNormaly { get; set; }

		[Action("如果目标有过滤buff则添加这个", "coder", "DeadBuffSpecially", E_EditType.INPUT)]
		public int DeadBuffSpecially  { get; set; }

		/// <summary>
		/// 作用目标
		/// </summary>
		[Action("作用目标", "coder", "TargetEntity", E_EditType.INPUT)]
		public string TargetEntity { get; set; }

		public override void OnSave()
		{
			base.OnSave();

			// When BuffType is not Filled, BuffTypes keeps whatever value it already had, which is
			// null if it was never assigned.
			if (BuffType.Filled())
			{
				BuffTypes = BuffType.SplitToIntList();
			}
		}

		void AddRes(string resName)
		{
			if (resName.Filled())
			{
				mSkillRes.Add(resName);
				AddSkillEffectConfig(resName);
			}
		}
	}
}
