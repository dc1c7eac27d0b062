/*
 * Sets up one skill's behaviour. It registers a point-up-shoot action with UI type 1 under the
 * given skill ID and slot, attaches a KDirShoot built with code 1001, four flags and skill ID 125,
 * and then activates the action.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
  public class SerisSkill_AnYingChuanXing
  {
    public SerisSkill_AnYingChuanXing()
    {
    }

    public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
    {
      status.SetSkillUiType(skillID, 1);
      KSkPointUpShoot act_1 = new KSkPointUpShoot();
      status.AddAction(skillID, idx, act_1);
      
      SkillTriggerList mTriggerList = act_1.mTriggerList;

      List<int> mSkillID_List = new List<int>();
      mSkillID_List.Add(125);

      KDirShoot com_2 = KDirShoot.Make(
        1001, 
        false, 
        true,
        true, 
        true,
        mSkillID_List);
      // The delegate ignores the command and resets the skill state of the action it is given,
      // which need not be act_1.
      com_2.mHandler = delegate(KBaseSkillAction act, CmdSkillCtrl cmd)
      {
        act.mSkillInfo.ResetState();
      };
      act_1.mComHandler = com_2;
      
      act_1.Active = true;
    }
  }
}
