/*
 * Builds the skill from four actions added in order under the same skillID and idx. The point-down
 * shoot starts active, while the continue shoot, drag cancel and point-up shoot start inactive.
 * Each action's trigger list switches follow-up command types on or off under its own command
 * type. The point-up action carries a KNoTargetCancelShoot with mHandler and mHandlerFail set to
 * different resets, and the cancel action uses a third handler.
 */
namespace DRALEBEX
{
	using System;

	using PID = KSkillID;

	public class MaldambaSkill_HuiFuZhiLing
	{
		/// <summary>
		/// Clears all four flags before calling ResetSkillState, so the reset runs with drag,
		/// firing, fire UI and direction setting already off.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> mDragCancelHandler = (action, cmd) =>
			{
				action.mSkillInfo.mIsDrag = false;
				action.mSkillInfo.mFiring = false;
				action.mSkillInfo.mFireStateUI = false;
				action.mSkillInfo.mSettingDir = false;
				action.mSkillInfo.ResetSkillState();
			};


		/// <summary>
		/// Calls ResetState rather than ResetSkillState, and leaves mFiring untouched.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> mPointUpHandler = 
			(action, cmd) =>
			{
				action.mSkillInfo.ResetState();
				action.mSkillInfo.mIsDrag = false;
				action.mSkillInfo.mFireStateUI = false;
				action.mSkillInfo.mSettingDir = false;
			};

		/// <summary>
		/// Resets through ResetSkillState first and, unlike the drag-cancel handler, leaves mIsDrag
		/// as it is.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> mPointUpFailHandler =
			(action, cmd) =>
			{
				action.mSkillInfo.ResetSkillState();
				action.mSkillInfo.mFiring = false;
				action.mSkillInfo.mFireStateUI = false;
				action.mSkillInfo.mSettingDir = false;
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
			// Only this first action starts active; the other three are added with Active false.
			curentAction.Active = true;

			KSkContinueShoot conShootAction = new KSkContinueShoot();
			status.AddAction(skillID, idx, conShootAction);

			tlist = conShootAction.mTriggerList;
			tlist.Active(CmdSkillType.Continue, CmdSkillType.DirAll);
			tlist.Deactive(CmdSkillType.Continue, CmdSkillType.PointUp);
			tlist.Active(CmdSkillType.Continue, CmdSkillType.Continue);
			tlist.Active(CmdSkillType.Continue, CmdSkillType.FingerUp);
			conShootAction.mComDirHandler = KCommonSetDir.Make(true);
			conShootAction.Active = false;

			KSkCancel cancelAction = new KSkCancel(true);
			status.AddAction(skillID, idx, cancelAction);

			tlist = cancelAction.mTriggerList;
			// Under DragCancel only PointUp is switched on, the reverse of the point-down and
			// continue lists.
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

			KNoTargetCancelShoot comAction = KNoTargetCancelShootNew.Make(1, false, false);
			comAction.mHandler = mPointUpHandler;
			comAction.mHandlerFail = mPointUpFailHandler;

			pointUpAction.mComHandler = comAction;
			pointUpAction.Active = false;
		}
	}
}
