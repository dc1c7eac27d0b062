/*
 * Builds a hold-to-fire skill from five actions: press (active from the start), hold, cancel,
 * release and a stop-press, the last four starting inactive. The hold action keeps setting
 * direction with KCommonSetDir; release fires with KCommonShootNew and, on success, shows the
 * user's border and sets SelectTypeIdx to 1. One delegate, cancelHandler, serves both the cancel
 * action and the release failure path. The stop-press action stops this skill ID through
 * KCommonStop and hides the border again.
 */
using System;

namespace DRALEBEX {
	// 德罗高斯1技能：长按射击
	public class DrogozSkill2 {

        // 激活
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			//技能图标
			status.SetSkillUiType (skillID, 1);

			SkillTriggerList triggerList = null;

			// Declared outside the blocks so the cancel delegate can be reused below as the
			// release failure handler.
			System.Action<KBaseSkillAction, CmdSkillCtrl> cancelHandler = null;

			// 按下
			{
				KSkPointDownShoot shootAction = new KSkPointDownShoot();
				status.AddAction(skillID, idx, shootAction);

				triggerList = shootAction.mTriggerList;

				triggerList.Active(0, 4);

				triggerList.Deactive(0, 1);

				triggerList.Active(0, 2);
				triggerList.Active(0, 6);

                shootAction.Active = true;
			}


			// 持续
			{
				KSkContinueShoot msgAction = new KSkContinueShoot();
				status.AddAction(skillID, idx, msgAction);

				triggerList = msgAction.mTriggerList;

				// Unlike the press table, id 1 is not switched off here.
				triggerList.Active(2, 4);

				triggerList.Active(2, 2);
				triggerList.Active(2, 6);

				msgAction.mComDirHandler = KCommonSetDir.Make(true);

				msgAction.Active = false;
			}

			// 取消
			{
				KSkCancel action = new KSkCancel(useForceStop:false);
				status.AddAction (skillID, idx, action);

				triggerList = action.mTriggerList;

				triggerList.Active (3, 1);

				triggerList.Deactive (3, 2);
				triggerList.Deactive (3, 4);
				triggerList.Deactive (3, 6);

				// Clears the drag, firing, fire-UI and direction flags by hand and then also calls
				// ResetSkillState.
				cancelHandler = delegate(KBaseSkillAction act, CmdSkillCtrl cmd)
				{
					act.mSkillInfo.mIsDrag = false;
					act.mSkillInfo.mFiring = false;
					act.mSkillInfo.mFireStateUI = false;
					act.mSkillInfo.mSettingDir = false;
					act.mSkillInfo.ResetSkillState();
				};

				action.mHandler = cancelHandler;

				action.Active = false;
			}


			// 放开
			{
				KSkPointUpShoot shootAction = new KSkPointUpShoot();
				status.AddAction(skillID, idx, shootAction);

				triggerList = shootAction.mTriggerList;

				triggerList.Deactive (1, 4);

                // Id 5 is switched on here in place of 1; the stop-press table below switches 5
                // back off and 1 on.
                triggerList.Active(1, 5);

				triggerList.Deactive (1, 2);
				triggerList.Deactive (1, 6);

				KCommonShoot comHandler = KCommonShootNew.Make (1, false, false);

                // Copies the delegate reference assigned in the cancel block; if that block ran
                // after this one, this field would get null.
                comHandler.mHandlerFail = cancelHandler;

				// mFiring is not touched here, while drag, fire-UI, direction and mark flags are
				// cleared, the border is shown and SelectTypeIdx becomes 1.
				comHandler.mHandler = delegate(KBaseSkillAction act, CmdSkillCtrl cmd)
				{
					act.mSkillInfo.mIsDrag = false;
					act.mSkillInfo.mFireStateUI = false;
					act.mSkillInfo.mSettingDir = false;
					act.mSkillInfo.mUseMark = false;
					act.mSkillInfo.UserInfo.ShowBorder = true;
					act.mSkillInfo.SelectTypeIdx = 1;
				};

				shootAction.mComHandler = comHandler;

				shootAction.Active = false;
			}


			//结束攻击
			{
				KSkPointDownStopShoot shootAction = new KSkPointDownStopShoot();
				status.AddAction(skillID, idx, shootAction);

				triggerList = shootAction.mTriggerList;

				triggerList.Deactive (0, 5);
				triggerList.Active (0, 1);

				KCommonStop comHandler = new KCommonStop ();

				// Stops only this same skill ID.
				comHandler.mStopSkills.Add (skillID);

				shootAction.mCommonStop = comHandler;

				comHandler.mHandler = delegate(KBaseSkillAction action, CmdSkillCtrl cmd)
				{
					action.mSkillInfo.UserInfo.ShowBorder = false;
				};

				shootAction.Active = false;
			}
		}
	}

}
