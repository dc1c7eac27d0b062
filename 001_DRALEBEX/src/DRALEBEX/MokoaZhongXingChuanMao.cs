/*
 * Sets the skill up with three actions under the free-shoot UI type. The point-down shoot starts
 * active, while the drag cancel and point-up shoot start inactive. The cancel clears four flags
 * through mCancelHandler. The point-up action's KCommonShoot gets only mHandlerFail, which clears
 * every flag but mIsDrag. Neither handler calls a reset method.
 */
namespace DRALEBEX
{
	using System;

	using PID = KSkillID;
	using UnityEngine;

	public class MokoaZhongXingChuanMao
	{
		private static Action<KBaseSkillAction, CmdSkillCtrl> mCancelHandler =
			(act, cmd) =>
			{
				act.mSkillInfo.mIsDrag = false;
				act.mSkillInfo.mFiring = false;
				act.mSkillInfo.mFireStateUI = false;
				act.mSkillInfo.mSettingDir = false;
			};

		private static Action<KBaseSkillAction, CmdSkillCtrl> mNoTargetHandler = 
			(act, cmd) =>
			{
				act.mSkillInfo.mFiring = false;
				act.mSkillInfo.mFireStateUI = false;
				act.mSkillInfo.mSettingDir = false;
			};
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, (byte)SkillUiType.UiFreeShoot);

			SkillTriggerList tlist = null;
			KSkPointDownShoot pointDown = new KSkPointDownShoot();
			status.AddAction(skillID, idx, pointDown);

			tlist = pointDown.mTriggerList;
			// The point-down list switches on DirAll, Continue and FingerUp and makes no PointUp
			// entry.
			tlist.Active(CmdSkillType.PointDown, CmdSkillType.DirAll);
			tlist.Active(CmdSkillType.PointDown, CmdSkillType.Continue);
			tlist.Active(CmdSkillType.PointDown, CmdSkillType.FingerUp);
			pointDown.Active = true;

			// Built with false, and no continue shoot action is registered for this skill.
			KSkCancel cancel = new KSkCancel(false);
			status.AddAction(skillID, idx, cancel);

			tlist = cancel.mTriggerList;
			tlist.Active(CmdSkillType.DragCancel, CmdSkillType.PointUp);
			tlist.Deactive(CmdSkillType.DragCancel, CmdSkillType.Continue);
			tlist.Deactive(CmdSkillType.DragCancel, CmdSkillType.DirAll);
			tlist.Deactive(CmdSkillType.DragCancel, CmdSkillType.FingerUp);

			cancel.mHandler = mCancelHandler;
			cancel.Active = false;

			KSkPointUpShoot pointUp = new KSkPointUpShoot();
			status.AddAction(skillID, idx, pointUp);

			tlist = pointUp.mTriggerList;
			// Under PointUp only PointUp stays on; the other three types are switched off.
			tlist.Deactive(CmdSkillType.PointUp, CmdSkillType.DirAll);
			tlist.Active(CmdSkillType.PointUp, CmdSkillType.PointUp);
			tlist.Deactive(CmdSkillType.PointUp, CmdSkillType.Continue);
			tlist.Deactive(CmdSkillType.PointUp, CmdSkillType.FingerUp);

			KCommonShoot comShoot = KCommonShootNew.Make(1, false, false);
			comShoot.mHandlerFail = mNoTargetHandler;
			pointUp.mComHandler = comShoot;
			pointUp.Active = false;
		}
	}
}
