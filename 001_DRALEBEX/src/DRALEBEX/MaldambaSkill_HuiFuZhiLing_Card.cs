/*
 * Sets up four actions for the skill in a fixed order under one skillID and idx. The point-down
 * shoot is enabled from the start, and the continue shoot, drag cancel and point-up shoot that
 * follow are all disabled. Trigger lists set which command types follow each action's own type.
 * Three static handlers reset the skill info: one for the cancel, and two for the point-up's
 * KNoTargetCancelShoot through mHandler and mHandlerFail.
 */
namespace DRALEBEX
{
	using System;

	using PID = KSkillID;

	public class MaldambaSkill_HuiFuZhiLing_Card
	{
		/// <summary>
		/// Turns every flag off and then calls ResetSkillState.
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
		/// Unlike the other two handlers, resets via ResetState and does not clear mFiring.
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
		/// Does not clear mIsDrag, which the drag-cancel handler does.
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
			curentAction.Active = true;

			KSkContinueShoot conShootAction = new KSkContinueShoot();
			status.AddAction(skillID, idx, conShootAction);

			tlist = conShootAction.mTriggerList;
			tlist.Active(CmdSkillType.Continue, CmdSkillType.DirAll);
			tlist.Deactive(CmdSkillType.Continue, CmdSkillType.PointUp);
			tlist.Active(CmdSkillType.Continue, CmdSkillType.Continue);
			tlist.Active(CmdSkillType.Continue, CmdSkillType.FingerUp);
			conShootAction.mComDirHandler = KCommonSetDir.Make(true);
			// The continue shoot gets only a direction handler, KCommonSetDir.Make(true), and no
			// shoot handler.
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

			// The point-up list keeps PointUp active and turns off DirAll, Continue and FingerUp.
			tlist = pointUpAction.mTriggerList;
			tlist.Deactive(CmdSkillType.PointUp, CmdSkillType.DirAll);
			tlist.Active(CmdSkillType.PointUp, CmdSkillType.PointUp);
			tlist.Deactive(CmdSkillType.PointUp, CmdSkillType.Continue);
			tlist.Deactive(CmdSkillType.PointUp, CmdSkillType.FingerUp);

			// Both handlers are set before the shoot object is attached to the point-up action.
			KNoTargetCancelShoot comAction = KNoTargetCancelShootNew.Make(1, false, false);
			comAction.mHandler = mPointUpHandler;
			comAction.mHandlerFail = mPointUpFailHandler;

			pointUpAction.mComHandler = comAction;
			pointUpAction.Active = false;

		}
	}
}
