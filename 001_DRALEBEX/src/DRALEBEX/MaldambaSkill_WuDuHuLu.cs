/*
 * Builds the skill under the free-shoot UI type from four actions. The point-down shoot starts
 * active and uses KCommonCalDir, while the continue shoot, cancel and point-up shoot start
 * inactive. The cancel runs mDragCancelHandler, which clears flags and resets the skill state. The
 * point-up action fires through KDirShootNew, whose only assigned handler is a local delegate
 * clearing drag, fire UI and direction setting.
 */
namespace DRALEBEX
{
	using System;

	using PID = KSkillID;

	public class MaldambaSkill_WuDuHuLu
	{

		/// <summary>
		/// Clears every flag and then calls ResetSkillState; only the cancel action uses it.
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
			// Point-down gets KCommonCalDir.Make() as mComHandler, while the continue shoot below
			// gets KCommonSetDir.Make(true) as mComDirHandler.
			curentAction.mComHandler = KCommonCalDir.Make();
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

			KDirShootNew comAction = KDirShootNew.Make(1, false, false, true);
			// Unlike mDragCancelHandler, leaves mFiring as it is and calls no reset; comAction is
			// given no mHandlerFail.
			Action<KBaseSkillAction, CmdSkillCtrl> cancelDrag =
				(action, cmd) =>
				{
					action.mSkillInfo.mIsDrag = false;
					action.mSkillInfo.mFireStateUI = false;
					action.mSkillInfo.mSettingDir = false;
				};

			comAction.mHandler = cancelDrag;

			pointUpAction.mComHandler = comAction;
			pointUpAction.Active = false;
		}
	}
}
