/*
 * Builds a toggle skill on one KSkSwitcher: mUp_1 fires with KCommonShoot and turns on the border,
 * firing and fire-UI flags, while mUp_2 force-stops this skill ID through KCommonStop and clears
 * them. The shot's failure handler and the stop handler both put the switcher back in state
 * DOWN_1. The delegates capture sw, so they act on this same instance.
 */
namespace DRALEBEX {
	// 德罗高斯3技能：聚能火炮
	public class DrogozSkill4 {

		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			//技能图标
			status.SetSkillUiType (skillID, 1);

            KSkSwitcher sw = new KSkSwitcher();
            status.AddAction(skillID, idx, sw);

            sw.Active = true;

            KCommonShoot shootHandler = KCommonShoot.Make(1001, false, false, null);

            shootHandler.mHandler = delegate (KBaseSkillAction action, CmdSkillCtrl cmd) {
                action.mSkillInfo.UserInfo.ShowBorder = true;
                action.mSkillInfo.mFiring = true;			//开火
                action.mSkillInfo.mFireStateUI = true;		//火力UI效果
            };
            shootHandler.mHandlerFail = delegate (KBaseSkillAction action, CmdSkillCtrl cmd) {
                sw.SetState(KSkSwitcher.E_State.DOWN_1);
            };

            sw.mUp_1 = shootHandler;

            KCommonStop comHandler = new KCommonStop();

            // Uses mForceStopSkills, while the other stop handlers in these files fill
            // mStopSkills.
            comHandler.mForceStopSkills.Add(skillID);

            sw.mUp_2 = comHandler;

            comHandler.mHandler = delegate (KBaseSkillAction action, CmdSkillCtrl cmd) {
                action.mSkillInfo.UserInfo.ShowBorder = false;
                action.mSkillInfo.mFiring = false;			//开火
                action.mSkillInfo.mFireStateUI = false;		//火力UI效果
                sw.SetState(KSkSwitcher.E_State.DOWN_1);
            };

		}
	}
}
