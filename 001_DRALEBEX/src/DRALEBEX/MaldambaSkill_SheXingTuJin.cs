/*
 * Builds the skill under the free-shoot UI type from a point-down shoot that starts active, plus a
 * continue shoot, a cancel and a point-up shoot that start inactive. mDragCancelHandler serves
 * both as the cancel handler and as mHandlerFail of the point-up's KCommonShoot, so both paths
 * reset the skill info the same way. The shoot's mHandler is a local delegate that clears fewer
 * flags and calls no reset.
 */
namespace DRALEBEX
{
	using System;

	using PID = KSkillID;

	public class MaldambaSkill_SheXingTuJin
	{

		/// <summary>
		/// Clears all four flags, then calls ResetSkillState; InitSkillLogic assigns it in two
		/// places.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> mDragCancelHandler =
			(action, cmd) =>
			{
				action.mSkillInfo.mIsDrag = false;
				action.mSkillInfo.mFiring = false;
				action.mSkillInfo.mFireStateUI = false;
				action.mSkillInfo.mSettingDir = false;
				action.mSkillInfo.ResetSkillState();
			};

		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, (byte)SkillUiType.UiFreeShoot);

			SkillTriggerList tlist = null;
			KSkPointDownShoot curentAction = new KSkPointDownShoot();
			status.AddAction(skillID, idx, curentAction);

			tlist = curentAction.mTriggerList;
			tlist.Active(CmdSkillType.PointDown, CmdSkillType.DirAll);
			tlist.Deactive(CmdSkillType.PointDown, CmdSkillType.PointUp);
			tlist.Active(CmdSkillType.PointDown, CmdSkillType.Continue);
			tlist.Active(CmdSkillType.PointDown, CmdSkillType.FingerUp);
			curentAction.Active = true;

			KSkContinueShoot conShootAction = new KSkContinueShoot();
			status.AddAction(skillID, idx, conShootAction);

			tlist = conShootAction.mTriggerList;
			// The continue list sets DirAll, Continue and FingerUp on and leaves PointUp without
			// an entry.
			tlist.Active(CmdSkillType.Continue, CmdSkillType.DirAll);
			tlist.Active(CmdSkillType.Continue, CmdSkillType.Continue);
			tlist.Active(CmdSkillType.Continue, CmdSkillType.FingerUp);
			conShootAction.mComDirHandler = KCommonSetDir.Make(true);
			conShootAction.Active = false;

			KSkCancel cancelAction = new KSkCancel(true);

			status.AddAction(skillID, idx, cancelAction);

			tlist = cancelAction.mTriggerList;
			tlist.Active(CmdSkillType.DragCancel, CmdSkillType.PointUp);
			tlist.Deactive(CmdSkillType.DragCancel, CmdSkillType.Continue);
			tlist.Deactive(CmdSkillType.DragCancel, CmdSkillType.DirAll);
			tlist.Deactive(CmdSkillType.DragCancel, CmdSkillType.FingerUp);

			cancelAction.mHandler = mDragCancelHandler;
			cancelAction.Active = false;

			KSkPointUpShoot pointUpAction = new KSkPointUpShoot();
			status.AddAction(skillID, idx, pointUpAction);

			tlist = pointUpAction.mTriggerList;
			tlist.Deactive(CmdSkillType.PointUp, CmdSkillType.DirAll);
			tlist.Active(CmdSkillType.PointUp, CmdSkillType.PointUp);
			tlist.Deactive(CmdSkillType.PointUp, CmdSkillType.Continue);
			tlist.Deactive(CmdSkillType.PointUp, CmdSkillType.FingerUp);

			KCommonShoot comAction = KCommonShoot.Make(1001, false, true, null);
			comAction.mHandlerFail = mDragCancelHandler;
			// Created on each call and capturing nothing. It clears drag, fire UI and direction
			// setting but leaves mFiring and calls no reset.
			Action<KBaseSkillAction, CmdSkillCtrl> goHandler =
					(action, cmd) =>
					{
						action.mSkillInfo.mIsDrag = false;
						action.mSkillInfo.mFireStateUI = false;
						action.mSkillInfo.mSettingDir = false;
					};

			comAction.mHandler = goHandler;

			pointUpAction.mComHandler = comAction;
			pointUpAction.Active = false;
		}
	}
}
