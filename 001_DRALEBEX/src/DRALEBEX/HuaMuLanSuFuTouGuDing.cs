/*
 * Sets up a two-state skill on one KSkSwitcher. Its first release slot shoots through KCommonShoot
 * with id 1001, and its second force-stops this skill id. A failed shot and a completed stop both
 * return the switcher to DOWN_1.
 */
using System;

namespace DRALEBEX
{
	public class HuaMuLanSuFuTouGuDing
	{
		//技能:花木兰·肃服头骨顶:HuaMuLanSuFuTouGuDing
		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
		{
			status.SetSkillUiType(skillID, 1);


			var sw = new KSkSwitcher(); status.AddAction(skillID, idx, sw);
			sw.Active = true;
			var a1 = KCommonShoot.Make(1001, true, true);
			sw.mUp_1 = a1;
			// The lambda captures the local sw, so it acts on this switcher even after the setup
			// method has returned.
			Action<KBaseSkillAction, CmdSkillCtrl> a1_act = (action, cmd)=>
			{
				sw.SetState(KSkSwitcher.E_State.DOWN_1);
			};
			a1.mHandlerFail = a1_act;
			var a_2 = new KCommonStop();
			a_2.mForceStopSkills.Add(skillID);
			sw.mUp_2 = a_2;
			Action<KBaseSkillAction, CmdSkillCtrl> a_2_act = (action, cmd) =>
			{
				sw.SetState(KSkSwitcher.E_State.DOWN_1);
			};
			a_2.mHandler = a_2_act;
		}
	}
}
