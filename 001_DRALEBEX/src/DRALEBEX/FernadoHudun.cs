/*
 * Sets up a two-release skill with three actions on one skill info. The press action shoots in
 * manual mode within RANGE, and the hold action changes direction in that same range. A
 * release-stop action uses skillInfo.mTag to count releases. The press component's mConditional2
 * passes only while mTag is 0. The first release sets mTag to 1. The second sets it back to 0,
 * switches trigger codes, restores the aim UI and force-stops the skill.
 */
using System;

namespace DRALEBEX
{
	public class FernadoHudun
	{
		/// <summary>
		/// One range value is passed to both the shoot and the change-direction component, so both
		/// work within the same distance.
		/// </summary>
		private static readonly LFixed RANGE = Fix.ToFix(10); // 表现恒定10

		//技能:锤击--护盾:FernadoHudun
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			KSkillInfo skillInfo = status.GetSkillInfoBySkillID(skillID);
			// Starts the release count at 0 each time the skill is set up, so the first release
			// after setup takes the first branch of the stop handler.
			skillInfo.mTag = 0;

			status.SetSkillUiType(skillID, 1);
			SkillTriggerList triggerList = null;

			// 1PointDownShoot
			var pointDown = new KSkPointDownShoot();
			status.AddAction(skillID, idx, pointDown);

			triggerList = pointDown.mTriggerList;
			triggerList.Active(0, 3);
			triggerList.Active(0, 2);

			// This component is also the key passed to SetFiringUITrue and SetFiringUIFalse below,
			// so the shrink and restore calls refer to the same entry.
			var component = KCommonShoot.Make(1001, true, true).ManualMode(RANGE);
			component.mConditional2 = action =>
			{
				return skillInfo.mTag == 0;
			};
			pointDown.mComHandler = component;

			KAnimAngleInfo angleInfo = null;
			// The lambdas below capture this local and use its mStatus only when they run.
			if (status != null && status.Parent != null && status.Parent.AngleInfo != null)
			{
				angleInfo = status.Parent.AngleInfo;
			}

			// 缩小瞄准按钮
			KCommonShoot actionKey = component;
			component.mHandler = (action, cmd) =>
			{
				angleInfo.mStatus.SetFiringUITrue(actionKey);
				action.mSkillInfo.mFireStateUI = true;
			};

			// 恢复瞄准按钮
			Action<KBaseSkillAction, CmdSkillCtrl> closeUIKey = (action, cmd) =>
			{
				angleInfo.mStatus.SetFiringUIFalse(actionKey);
				action.mSkillInfo.mFireStateUI = false;
			};
			// The same restore delegate is used for lack of power here and on the direction
			// component, so both paths put the aim UI back.
			component.mLackofPower = closeUIKey;

			pointDown.Active = true;

			// 2ContinueShoot
			var continueShoot = new KSkContinueShoot();
			status.AddAction(skillID, idx, continueShoot);

			triggerList = continueShoot.mTriggerList;
			triggerList.Active(2, 3);
			triggerList.Deactive(2, 1);

			var com = KCommonChangeDir.Make(true, false).ManualMode(RANGE);
			continueShoot.mComDirHandler = com;
			// One KCommonChangeDir instance is both the hold action's direction handler and the
			// press action's update handler.
			pointDown.mUpdateHandler = com;

			continueShoot.Active = false;

			// 闪避中按钮恢复
			com.mHandler = component.mHandler;
			com.mLackofPower = closeUIKey;

			// 3PointUpStopShoot
			var upStop = new KSkPointUpStopShoot();
			status.AddAction(skillID, idx, upStop);

			triggerList = upStop.mTriggerList;

			upStop.Active = false;
			// The lambda captures the local triggerList, whose last assignment is
			// upStop.mTriggerList, so the second release switches this action's own codes.
			// Example: mTag 0, first release sets 1 and returns; the next release sets 0, turns
			// code 1 on and codes 2 and 3 off under key 1, and force-stops the entry.
			upStop.mHandler = (action, cmd) =>
			{
				if (skillInfo.mTag == 0)// 1St
				{
					skillInfo.mTag = 1;
					return;
				}

				// 2St
				skillInfo.mTag = 0;
				triggerList.Active(1, 1);
				triggerList.Deactive(1, 2);
				triggerList.Deactive(1, 3);
				angleInfo.mStatus.SetFiringUIFalse(actionKey);
				action.mSkillInfo.mFireStateUI = false;
				action.mSkillInfo.Entry.ForceStop();
			};
		}
	}
}
