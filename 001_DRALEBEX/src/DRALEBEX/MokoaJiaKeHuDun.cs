/*
 * Builds the skill from three actions: a point-down shoot that starts active and ends up running a
 * charge shoot, plus a point-up shoot and a point-down stop shoot that start inactive. The charge
 * shoot's handlers turn firing, fire UI and the user border on, and clear the firing flags through
 * mLackofPower. On mHandlerFail they reset the active state of pointUp's list. The stop action's
 * KCommonStop names this skillID and turns the border and flags off.
 */
namespace DRALEBEX
{
	using System;

	using PID = KSkillID;
	using UnityEngine;

	public class MokoaJiaKeHuDun
	{

		public MokoaJiaKeHuDun()
		{
		}

		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, (byte)SkillUiType.UiFreeShoot);

			SkillTriggerList curentTirgger = null;

			//主动
			KSkPointDownShoot pointDown = new KSkPointDownShoot();
			status.AddAction(skillID, idx, pointDown);

			//触发方式
			curentTirgger = pointDown.mTriggerList;
			curentTirgger.Deactive(CmdSkillType.PointDown, CmdSkillType.PointUp);
			curentTirgger.Active(CmdSkillType.PointDown, CmdSkillType.DirAll);
			pointDown.mComHandler = KCommonCalDir.Make();
			pointDown.Active = true;

			//蓄力持续释放
			KCommonShoot chargeAction = KCommonShootNew.Make(1, false, false);
			// Turns firing and fire UI on and shows the user border; the stop handler below hides
			// the border again.
			Action<KBaseSkillAction, CmdSkillCtrl> chargeHandler =
			(action, cmd) =>
			{
				action.mSkillInfo.mFiring = true;
				action.mSkillInfo.mFireStateUI = true;
				action.mSkillInfo.UserInfo.ShowBorder = true;
			};
			// Assigned to mLackofPower. It clears the two firing flags but leaves ShowBorder as
			// set.
			Action<KBaseSkillAction, CmdSkillCtrl> chargeHandler_stop =
			(action, cmd) =>
			{
				action.mSkillInfo.mFireStateUI = false;
				action.mSkillInfo.mFiring = false;
			};
			chargeAction.mHandler = chargeHandler;
			chargeAction.mLackofPower = chargeHandler_stop;

			KSkPointUpShoot pointUp = new KSkPointUpShoot();
			status.AddAction(skillID, idx, pointUp);

			// Captures the local pointUp, so it must come after pointUp is declared; it reads
			// pointUp.mListBelong only when it runs.
			chargeAction.mHandlerFail = delegate(KBaseSkillAction a, CmdSkillCtrl c)
			{
				pointUp.mListBelong.ResetActiveState();
			};

			//触发方式
			curentTirgger = pointUp.mTriggerList;
			curentTirgger.Deactive(CmdSkillType.PointUp, CmdSkillType.DirAll);
			curentTirgger.Deactive(CmdSkillType.PointUp, CmdSkillType.PointUp);
			curentTirgger.Active(CmdSkillType.PointUp, CmdSkillType.DirCenter);

			pointDown.mComHandler = chargeAction;
			pointUp.Active = false;

			KSkPointDownStopShoot downStopAct = new KSkPointDownStopShoot();
			status.AddAction(skillID, idx, downStopAct);

			curentTirgger = downStopAct.mTriggerList;

			//中止
			curentTirgger.Deactive(CmdSkillType.PointDown, CmdSkillType.DirCenter);

			KCommonStop sshoot = new KCommonStop();
			sshoot.mStopSkills.Add(skillID);
			Action<KBaseSkillAction, CmdSkillCtrl> stopAction =
					(action, cmd) =>
					{
						action.mSkillInfo.UserInfo.ShowBorder = false;
						action.mSkillInfo.mFireStateUI = false;
						action.mSkillInfo.mFiring = false;
					};
			sshoot.mHandler = stopAction;
			downStopAct.mCommonStop = sshoot;
			downStopAct.Active = false;
		}
	}
}
