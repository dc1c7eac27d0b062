/*
 * Holds a single transfer range and the Arrive event id. It lists no timings, and OnSave only runs
 * the base save.
 */
using UnityEngine;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
	[System.Serializable]
	public class KinessaTransmitActionInfo : EditorInfoNew
	{
		// The event a child action sends when the transfer reaches its point.
		public enum EventID
		{
			/// <summary>
			/// Arrive is numbered 1 explicitly, so its stored value does not depend on member
			/// order.
			/// </summary>
			Arrive = 1,
		}

		public KinessaTransmitActionInfo()
		{
			mId = 3029;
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

		[Action("传送范围", "designer", "Range", E_EditType.INPUT)]
		public LFixed Range { get; set; }
	}
}
