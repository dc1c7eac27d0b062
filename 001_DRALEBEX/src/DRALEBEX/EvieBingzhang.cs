/*
 * Builds a one-step skill: a single release action, active from the start, fires with KDirShoot
 * using id 1001 and calls ResetState after the shot; its trigger table is left unchanged.
 */
namespace DRALEBEX {
	// 伊芙琳0技能：冰蔓
    public class EvieBingzhang {

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			//技能图标
			status.SetSkillUiType (skillID, 2);

			{
				KSkPointUpShoot pointUp = new KSkPointUpShoot ();
				status.AddAction (skillID, idx, pointUp);

				SkillTriggerList triggerList = pointUp.mTriggerList;

                KDirShoot dirShoot = KDirShoot.Make(1001, false, false, true, true);

                dirShoot.mHandler = delegate (KBaseSkillAction act, CmdSkillCtrl cmd) {
                    act.mSkillInfo.ResetState();
                };

                pointUp.mComHandler = dirShoot;

                pointUp.Active = true;
			}
		}
	}
}
