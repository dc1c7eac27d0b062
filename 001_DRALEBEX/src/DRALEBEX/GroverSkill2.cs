/*
 * Sets up a skill as three input actions: a press action that starts active and is given no
 * component, then cancel and release actions that start inactive. The release shoots through
 * KDirShoot with id 1001. If that shoot fails, its fail handler clears the fire, fire-UI and
 * direction flags. A cancel clears those three flags and also the drag flag.
 */
using System;

namespace DRALEBEX
{
	public class GroverSkill2
	{
		/// <summary>
		/// Stateless and shared: the four flags are reached through the action argument.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> s_act = (act, cmd)=>
		{
			act.mSkillInfo.mIsDrag = false;
			act.mSkillInfo.mFiring = false;
			act.mSkillInfo.mFireStateUI = false;
			act.mSkillInfo.mSettingDir = false;
		};

		/// <summary>
		/// Leaves mIsDrag as it is, unlike the cancel delegate above.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> KDirShoot_act = (act, cmd)=>
		{
			act.mSkillInfo.mFiring = false;
			act.mSkillInfo.mFireStateUI = false;
			act.mSkillInfo.mSettingDir = false;
		};
		//技能:格洛弗技能2:GroverSkill2
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 1);

			SkillTriggerList triggerList = null;

			// 1PointDownShoot
			var pointDown = new KSkPointDownShoot();
			status.AddAction(skillID, idx, pointDown);

			triggerList = pointDown.mTriggerList;
			triggerList.Active(0, 4);
			triggerList.Deactive(0, 1);
			triggerList.Active(0, 2);
			triggerList.Active(0, 6);

			// No handler is attached to this press action; it only switches the codes set on its
			// trigger list.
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

			var KDirShoot_1 = KDirShoot.Make(1001, false, false, false, true);
			Action<KBaseSkillAction, CmdSkillCtrl> KDirShoot_action = KDirShoot_act;
			// Attached as mHandlerFail, not mHandler, so it runs on the shoot component's fail
			// path.
			KDirShoot_1.mHandlerFail = KDirShoot_action;
			pointUp.mComHandler = KDirShoot_1;
			pointUp.Active = false;
		}
	}
}
