/*
 * Registers one active point-up shoot action under the panel-and-drag UI type, with a KDirShoot
 * whose handler calls ResetState on the skill info.
 */
namespace DRALEBEX
{
	using System;

	using PID = KSkillID;
	using UnityEngine;

	public class MokoaZhanChuanJiaNongPao
	{
		/// <summary>
		/// Resets through ResetState only and sets no flags directly.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> mPointHandler=
			(act, cmd) =>
			{
				act.mSkillInfo.ResetState();
			};

		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, (byte)SkillUiType.UiSkPanelAndDrag);

			KSkPointUpShoot pointUp = new KSkPointUpShoot();
			status.AddAction(skillID, idx, pointUp);

			SkillTriggerList tlist = pointUp.mTriggerList;

			KDirShoot comShoot = KDirShoot.Make(1001, false, false, true, true, null);
			comShoot.mHandler = mPointHandler;
			pointUp.mComHandler = comShoot;
			pointUp.Active = true;
		}
	}
}
