/*
 * Configures the skill with the panel-and-drag UI type and four actions. The point-down shoot
 * starts active, and the continue shoot, drag cancel and point-up shoot start inactive. Trigger
 * lists choose which command types are on or off under each action's type. The point-up action's
 * KNoTargetCancelShoot is built with its last flag true and gets mNoTargetHandler and
 * mPointUpFailHadnler, while the cancel action gets mDragCancelHandler.
 */
namespace DRALEBEX
{
	using System;

	using PID = KSkillID;

	public class MaldambaSkill_KongJuSheLing
	{

		/// <summary>
		/// Assigned as the point-up shoot's mHandler. It clears drag, fire UI and direction setting
		/// but keeps mFiring and calls no reset.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> mNoTargetHandler =
			(action, cmd) =>
			{

				action.mSkillInfo.mIsDrag = false;
				action.mSkillInfo.mFireStateUI = false;
				action.mSkillInfo.mSettingDir = false;
			};

		/// <summary>
		/// Clears four flags and only then calls ResetSkillState.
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

		/// <summary>
		/// Calls ResetSkillState before clearing firing, fire UI and direction setting, and leaves
		/// mIsDrag alone.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> mPointUpFailHadnler =
			(action, cmd) =>
			{
				action.mSkillInfo.ResetSkillState();
				action.mSkillInfo.mFiring = false;
				action.mSkillInfo.mFireStateUI = false;
				action.mSkillInfo.mSettingDir = false;
			};
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, (byte)SkillUiType.UiSkPanelAndDrag);

			SkillTriggerList tlist = null;
			KSkPointDownShoot curentAction = new KSkPointDownShoot();
			status.AddAction(skillID, idx, curentAction);

			tlist = curentAction.mTriggerList;
			tlist.Active(CmdSkillType.PointDown, CmdSkillType.DirAll);
			tlist.Deactive(CmdSkillType.PointDown, CmdSkillType.PointUp);
			tlist.Active(CmdSkillType.PointDown, CmdSkillType.Continue);
			tlist.Active(CmdSkillType.PointDown, CmdSkillType.FingerUp);
			// This is the only action that begins with Active true.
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
			// The cancel list turns PointUp on and Continue, DirAll and FingerUp off under
			// DragCancel.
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

			KNoTargetCancelShoot comAction = KNoTargetCancelShootNew.Make(1, false, true);
			comAction.mHandler = mNoTargetHandler;
			comAction.mHandlerFail = mPointUpFailHadnler;

			pointUpAction.mComHandler = comAction;
			pointUpAction.Active = false;
		}


	}
}
