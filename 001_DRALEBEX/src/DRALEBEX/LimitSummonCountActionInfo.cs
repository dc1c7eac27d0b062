/*
 * Holds a summon cap and tag filters, and numbers the removal timing and the four parameters
 * passed when a summon is removed. T_RemoveSummon and ID_Desc through ID_Entity match the ids in
 * opportunityExplain. OnSave only runs the base save.
 */
using UnityEngine;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
    [System.Serializable]
    public class LimitSummonCountActionInfo : EditorInfoNew
	{
        public const int T_RemoveSummon = 1; //移除召唤物

        /// <summary>
        /// ID_ViewPos and ID_LogicPos both carry a V3: the display position and the logic position
        /// of the summon being removed.
        /// </summary>
        public const int ID_Desc = 1;              //当前被移除的召唤物的DescInfo
        public const int ID_ViewPos = 2;            //当前被移除的召唤物的表现位置
        public const int ID_LogicPos = 3;            //当前被移除的召唤物的逻辑位置

        public const int ID_Entity = 4;       //被移除的Entity


        public LimitSummonCountActionInfo()
		{
            mId = 1022;
			// MaxCount defaults to 3. FiltTag starts null while MatchTag starts empty, and both
			// tag values start at zero.
			MaxCount = 3;

			FiltTag = null;
			TagValue = 0;
			MatchTag = string.Empty;
			MatchTagValue = 0;
		}

		public override string[] opportunityExplain
		{
			get
			{
				string[] strs = new string[]
				{
					"时机id:",
					"   id = 1 : 移除召唤物时",
					"参数id:" ,
					"   id = 1 : 当前正在被移除的召唤物的DescInfo" ,
					"   id = 2 : 当前正在被移除的召唤物的表现位置(V3)",
					"   id = 3 : 当前正在被移除的召唤物的逻辑位置(V3)",
					"   id = 4 : 被移除的Entity(GameEntity)",
				};
				return strs;
			}
		}
		
		[Action("过滤特定tag", "designer", "FiltTag", E_EditType.INPUT)]
		public string FiltTag { get; set; }

		[Action("tag的值", "designer", "TagValue", E_EditType.INPUT)]
		public int TagValue { get; set; }

		[Action("匹配特定的tag", "designer", "MatchTag", E_EditType.INPUT)]
		public string MatchTag { get; set; }

		[Action("匹配tag的值", "designer", "MatchTagValue", E_EditType.INPUT)]
		public int MatchTagValue { get; set; }

		[Action("最大召唤物数量", "designer", "MaxCount", E_EditType.INPUT)]
		public int MaxCount { get; set; }

        public override void OnSave()
        {
            base.OnSave();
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
