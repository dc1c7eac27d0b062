/*
 * Holds only a target description string, which starts empty, plus an empty timing list. It
 * defines no save steps of its own.
 */
using UnityEngine;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
	[System.Serializable]
	public class MaeveCameraEffectActionInfo : EditorInfoNew
	{
		public MaeveCameraEffectActionInfo()
		{
			mId = 3032;
			TargetDesc = string.Empty;
		}
		
		public override string[] opportunityExplain
		{
			get
			{
				string[] strs = new string[]
				{
				};
				return strs;
			}
		}

		[Action("作用的目标", "coder", "TargetDesc", E_EditType.INPUT)]
		public string TargetDesc { get; set; }
	}
}
