/*
 * Sets up a skill as three input actions: a press action that starts active and has no component,
 * then cancel and release actions that start inactive. The release shoots through KCommonShootNew
 * with id 1. When that shoot fails, its fail handler clears the fire, fire-UI and direction flags.
 * A cancel clears those three flags and also the drag flag.
 */
using System;

namespace DRALEBEX
{
	public class GroverSkill4
	{
		/// <summary>
		/// Captures nothing, so the one static delegate serves every setup.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> s_act = (act, cmd)=>
		{
			act.mSkillInfo.mIsDrag = false;
			act.mSkillInfo.mFiring = false;
			act.mSkillInfo.mFireStateUI = false;
			act.mSkillInfo.mSettingDir = false;
		};

		/// <summary>
		/// Leaves mIsDrag untouched, unlike the cancel delegate.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> KCommonShootNew_act = (act, cmd)=>
		{
			act.mSkillInfo.mFiring = false;
			act.mSkillInfo.mFireStateUI = false;
			act.mSkillInfo.mSettingDir = false;
		};

		//技能:格洛弗技能4:GroverSkill4
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 1);

			SkillTriggerList triggerList = null;

			// 1PointDownShoot
			var pointDown = new KSkPointDownShoot();
			status.AddAction(skillID, idx, pointDown);

			triggerList = pointDown.mTriggerList;
			// Unlike GroverSkill2's press list, this one turns codes 4, 2 and 6 on but does not
			// turn code 1 off.
			triggerList.Active(0, 4);
			triggerList.Active(0, 2);
			triggerList.Active(0, 6);

			pointDown.Active = true;

			// 2Cancel
			var cancel = new KSkCancel(false);
			status.AddAction(skillID, idx, cancel);

			triggerList = cancel.mTriggerList;
			triggerList.Active(3, 1);
			triggerList.Deactive(3, 2);
			triggerList.Deactive(3, 4);
			triggerList.Deactive(3, 6);

			Action<KBaseSkillAction, CmdSkillCtrl> action = s_act;
			cancel.mHandler = action;

			cancel.Active = false;

			// 3PointUpShoot
			var pointUp = new KSkPointUpShoot();
			status.AddAction(skillID, idx, pointUp);

			triggerList = pointUp.mTriggerList;
			triggerList.Deactive(1, 4);
			triggerList.Active(1, 1);
			triggerList.Deactive(1, 2);
			triggerList.Deactive(1, 6);

			var KCommonShootNew_1 = KCommonShootNew.Make(1, false, true);
			Action<KBaseSkillAction, CmdSkillCtrl> KCommonShootNew_action = KCommonShootNew_act;
			// Attached as the fail handler, so the flags are cleared only on the shoot component's
			// fail path.
			KCommonShootNew_1.mHandlerFail = KCommonShootNew_action;
			pointUp.mComHandler = KCommonShootNew_1;
			pointUp.Active = false;
		}
	}
}
