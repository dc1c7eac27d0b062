/*
 * Builds a one-step skill: a single release action, active from the start, fires through
 * KNoTargetCancelShootNew with argument 2.
 */
namespace DRALEBEX {
	// 舰船2技能：猎鹰降临
	public class LieYingJiangLin {

		// 激活
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			//技能图标
			status.SetSkillUiType (skillID, 2);

			SkillTriggerList triggerList = null;

			{
				KSkPointUpShoot shootAction = new KSkPointUpShoot();

				status.AddAction(skillID, idx, shootAction);

				triggerList = shootAction.mTriggerList;

                KNoTargetCancelShoot comHandler = KNoTargetCancelShootNew.Make (2, false, false);
				// Calls ResetState, clears the drag, firing, fire-UI and direction flags by hand,
				// then finishes with ResetSkillState, in that order.
				comHandler.mHandler = delegate(KBaseSkillAction act, CmdSkillCtrl cmd)
				{
					act.mSkillInfo.ResetState ();
					act.mSkillInfo.mIsDrag = false;
					act.mSkillInfo.mFiring = false;
					act.mSkillInfo.mFireStateUI = false;
					act.mSkillInfo.mSettingDir = false;
					act.mSkillInfo.ResetSkillState();
				};

				shootAction.mComHandler = comHandler;

				shootAction.Active = true;
			}
		}
	}
}
