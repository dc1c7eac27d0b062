/*
 * Holds a target string, a lock flag, and which automatic animation, Walk or Run, to lock for that
 * target. No timings are listed yet.
 */
using UnityEngine;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
	//锁定自动动画类型的类型
	[System.Serializable]
	public class LockAutoActionTypeInfo : EditorInfoNew
	{
		public LockAutoActionTypeInfo()
		{
			mId = 2086;
		}

		public override string[] opportunityExplain
		{
			get
			{
				string[] strs = new string[]
				{
					"时机id：",
					" 暂时没有"
				};
				return strs;
			}
		}

		//要锁定的自动动画类型
		[System.Serializable]
		public enum E_LockAutoActionType
		{
			/// <summary>
			/// Walk and Run are numbered 0 and 1 explicitly. Because Walk is 0, it is the default
			/// value of LockedAutoActionType.
			/// </summary>
			[Enum("锁定自动动画为Walk", "LockAutoActionWalk")]
			Walk = 0,
			[Enum("锁定自动动画为Run", "LockAutoActionRun")]
			Run = 1,
		}

		[Action("目标[KernalEntity]", "designer", "Target", E_EditType.INPUT)]
		public string Target { get; set; }

		[Action("是否锁定自动动画类型", "coder", "IsLockActionType", E_EditType.INPUT)]
		public bool IsLockActionType { get; set; }

		[Action("要锁定的自动动画类型", "coder", "LockedAutoActionType", E_EditType.ENUM)]
		public E_LockAutoActionType LockedAutoActionType { get; set; }
	}
}
