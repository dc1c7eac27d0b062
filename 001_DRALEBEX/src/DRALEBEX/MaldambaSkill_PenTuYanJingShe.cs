/*
 * Sets the skill to the panel-and-drag UI type and adds four actions. The point-down shoot starts
 * active and updates direction, then a continue shoot, a cancel and a point-up shoot start
 * inactive. The cancel runs mComHandler, which clears four flags without any reset call. The
 * point-up action uses a KDirShoot whose only assigned handler is mHandlerFail, set to
 * mComHandler2.
 */
namespace DRALEBEX
{
	using System;

	using PID = KSkillID;

	public class MaldambaSkill_PenTuYanJingShe
	{

		/// <summary>
		/// Clears drag, firing, fire UI and direction setting; neither ResetSkillState nor
		/// ResetState is called.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> mComHandler = (action, cmd) =>
			{
				action.mSkillInfo.mIsDrag = false;
				action.mSkillInfo.mFiring = false;
				action.mSkillInfo.mFireStateUI = false;
				action.mSkillInfo.mSettingDir = false;
			};
		/// <summary>
		/// Same as mComHandler but leaves mIsDrag unchanged.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> mComHandler2 = 
			(action, cmd) =>
			{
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
			// The point-down action gets KCommonSetDir.Make(true) as mUpdateHandler, the same kind
			// of handler the continue shoot gets as mComDirHandler.
			curentAction.mUpdateHandler = KCommonSetDir.Make(true);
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

			// The cancel action is built with false here, and its handler does not reset the skill
			// state.
			KSkCancel cancelAction = new KSkCancel(false);
			status.AddAction(skillID, idx, cancelAction);

			tlist = cancelAction.mTriggerList;
			tlist.Active(CmdSkillType.DragCancel, CmdSkillType.PointUp);
			tlist.Deactive(CmdSkillType.DragCancel, CmdSkillType.Continue);
			tlist.Deactive(CmdSkillType.DragCancel, CmdSkillType.DirAll);
			tlist.Deactive(CmdSkillType.DragCancel, CmdSkillType.FingerUp);

			cancelAction.mHandler = mComHandler;
			cancelAction.Active = false;

			KSkPointUpShoot pointUpAction = new KSkPointUpShoot();
			status.AddAction(skillID, idx, pointUpAction);

			tlist = pointUpAction.mTriggerList;
			tlist.Deactive(CmdSkillType.PointUp, CmdSkillType.DirAll);
			tlist.Active(CmdSkillType.PointUp, CmdSkillType.PointUp);
			tlist.Deactive(CmdSkillType.PointUp, CmdSkillType.Continue);
			tlist.Deactive(CmdSkillType.PointUp, CmdSkillType.FingerUp);

			KDirShoot comAction = KDirShoot.Make(1001, false, false, true, true, null);
			comAction.mHandlerFail = mComHandler2;

			pointUpAction.mComHandler = comAction;
            pointUpAction.Active = false;
		}



	}
}
