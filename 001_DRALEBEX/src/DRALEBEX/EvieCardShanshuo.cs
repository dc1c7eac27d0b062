/*
 * Sets up a skill as five input actions: a press action that starts active and takes its direction
 * from KCommonSelfFrontDir, then hold, cancel, release and a press-to-stop action that start
 * inactive. The first four follow EvieShanshuo. Here the release list turns on code 5 instead of
 * code 1 under key 1, and the extra fifth action's list turns code 5 off and code 1 on under key
 * 0. That fifth action's stop component has a handler that stops the skill's display on the
 * entity.
 */
using System;

namespace DRALEBEX
{
	public class EvieCardShanshuo
	{
		/// <summary>
		/// Captures nothing, so the static delegate is shared; it clears the four flags but, unlike
		/// EvieBingfengbao's cancel, leaves skill state alone.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> s_act = (act, cmd)=>
		{
			act.mSkillInfo.mIsDrag = false;
			act.mSkillInfo.mFiring = false;
            act.mSkillInfo.mFireStateUI = false;
			act.mSkillInfo.mSettingDir = false;
		};

		/// <summary>
		/// Uses act.mSkillID rather than a captured id, so the same static delegate stops the right
		/// skill for whichever action runs it.
		/// </summary>
		private static Action<KBaseSkillAction, CmdSkillCtrl> KDirShoot_act = (act, cmd)=>
		{
			act.mSkillInfo.Entity.KDisplay.StopSkill(act.mSkillID);
		};

		//技能:幻影暗箭--瞬射状态的逻辑:EvieCardShanshuo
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

			pointDown.mComHandler = KCommonSelfFrontDir.Make();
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

			// 4PointUpShoot
			var pointUp = new KSkPointUpShoot();
			status.AddAction(skillID, idx, pointUp);

			triggerList = pointUp.mTriggerList;
			triggerList.Deactive(1, 4);
			// This is the only release list in the file that turns on code 5 rather than code 1;
			// the fifth action's list below uses that same code 5.
			triggerList.Active(1, 5);
			triggerList.Deactive(1, 2);
			triggerList.Deactive(1, 6);

			pointUp.mComHandler = KDirShoot.Make(1001, false, false, false, false);
			pointUp.Active = false;

			// 5PoitDownStopSkill
			var downStop = new KSkPointDownStopShoot();
			status.AddAction(skillID, idx, downStop);

			triggerList = downStop.mTriggerList;
			triggerList.Deactive(0, 5);
			triggerList.Active(0, 1);
			// A separate KDirShoot instance from the release action's, so the stop handler
			// attached here does not run when the release component fires.
			var KDirShoot_1 = KDirShoot.Make(1001, false, false, false, false);
			Action<KBaseSkillAction, CmdSkillCtrl> KDirShoot_action = KDirShoot_act;
			KDirShoot_1.mHandler = KDirShoot_action;
			downStop.mCommonStop = KDirShoot_1;

			downStop.Active = false;
		}
	}
}
