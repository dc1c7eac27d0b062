/*
 * Holds a flag for listening to the end of a point capture or cart push round, plus two string
 * keys: one naming the saved action to stop, and one under which the current action is saved to
 * the vo. opportunityExplain holds only its two headers, and OnSave only runs the base save.
 */
using UnityEngine;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
	[System.Serializable]
	public class ListenEventsAndStopActionActionInfo : EditorInfoNew 
	{
		public ListenEventsAndStopActionActionInfo()
		{
			mId = 4016;
			// The flag starts false and both keys start empty.
			OccupyCarRoundFinised = false;
			StopActionKey = string.Empty;
			SaveToVOKey = string.Empty;
        }

		public override string[] opportunityExplain
		{
			get
			{
				string[] strs = new string[]
				{
					"时机",
					"参数",
				};
				return strs;
			}
		}

		[Action("是否要监听占点推车回合结束", "coder", "OccupyCarRoundFinised", E_EditType.INPUT)]
			public bool OccupyCarRoundFinised
		{
			get;
			set;
		}
		
		[Action("回合结束Key（保存要停的那个原子）", "coder", "StopActionKey", E_EditType.INPUT)]
			public string StopActionKey
		{
			get;
			set;
		}
		
		[Action("保存到vo中(保存当前原子)", "coder", "SaveToVOKey", E_EditType.INPUT)]
			public string SaveToVOKey
		{
			get;
			set;
		}
		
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
