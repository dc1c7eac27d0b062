/*
 * Sets up a skill as four input actions: a press action that starts active with KCommonCalDir,
 * then hold, cancel and release actions that start inactive. It matches EvieBingfengbao except
 * that the hold direction is built with true and the release uses KDirShootNew with id 1. The
 * release component has a handler that clears the drag, fire-UI and direction flags. A cancel
 * clears all four flags and resets skill state.
 */
using System;

namespace DRALEBEX
{
	public class GroghZhenDangChongJi
	{
		/// <summary>
		/// The cancel path clears mFiring as well and then resets skill state.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> s_act = (act, cmd)=>
		{
			act.mSkillInfo.mIsDrag = false;
			act.mSkillInfo.mFiring = false;
			act.mSkillInfo.mFireStateUI = false;
			act.mSkillInfo.mSettingDir = false;
			act.mSkillInfo.ResetSkillState();
		};

		/// <summary>
		/// Unlike the cancel delegate, this one leaves mFiring set and does not reset skill state.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> KDirShootNew_act = (act, cmd)=>
		{
			act.mSkillInfo.mIsDrag = false;
			act.mSkillInfo.mFireStateUI = false;
			act.mSkillInfo.mSettingDir = false;
		};

		//技能:灰雾·震荡冲击:GroghZhenDangChongJi
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 1);

			SkillTriggerList triggerList = null;

			// 1PointDownShoot
			var pointDown = new KSkPointDownShoot();
			status.AddAction(skillID, idx, pointDown);

			triggerList = pointDown.mTriggerList;
			// Codes 4, 2 and 6 go on and code 1 goes off under key 0; the release and cancel lists
			// reverse these under keys 1 and 3.
			triggerList.Active(0, 4);
			triggerList.Deactive(0, 1);
			triggerList.Active(0, 2);
			triggerList.Active(0, 6);

			pointDown.mComHandler = KCommonCalDir.Make();
			pointDown.Active = true;

			// 2ContinueShoot
			var continueShoot = new KSkContinueShoot();
			status.AddAction(skillID, idx, continueShoot);

			triggerList = continueShoot.mTriggerList;
			triggerList.Active(2, 4);
			triggerList.Deactive(2, 1);
			triggerList.Active(2, 2);
			triggerList.Active(2, 6);

			continueShoot.mComDirHandler = KCommonSetDir.Make(true);
			continueShoot.Active = false;

			// 3Cancel
			var cancel = new KSkCancel(true);
			status.AddAction(skillID, idx, cancel);

			triggerList = cancel.mTriggerList;
			triggerList.Active(3, 1);
			triggerList.Deactive(3, 2);
			triggerList.Deactive(3, 4);
			triggerList.Deactive(3, 6);

			Action<KBaseSkillAction, CmdSkillCtrl> action = s_act;
			cancel.mHandler = action;

			cancel.Active = false;

			// 4PointUpShoot
			var pointUp = new KSkPointUpShoot();
			status.AddAction(skillID, idx, pointUp);

			triggerList = pointUp.mTriggerList;
			triggerList.Deactive(1, 4);
			triggerList.Active(1, 1);
			triggerList.Deactive(1, 2);
			triggerList.Deactive(1, 6);

			// A new instance is built here, so the handler attached to it belongs only to this
			// release action.
			var KDirShootNew_1 = KDirShootNew.Make(1, false, true, true);
			Action<KBaseSkillAction, CmdSkillCtrl> KDirShootNew_action = KDirShootNew_act;
			KDirShootNew_1.mHandler = KDirShootNew_action;
			pointUp.mComHandler = KDirShootNew_1;
			pointUp.Active = false;
		}
	}
}
