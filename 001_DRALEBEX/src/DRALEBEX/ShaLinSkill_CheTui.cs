/*
 * Registers a point-up-shoot action with UI type 2 for this skill and slot. It attaches a
 * KDirShoot made with code 1001, four flags and skill ID 127, whose handler resets the action's
 * skill state, and then turns the action on.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
  public class ShaLinSkill_CheTui
  {
    public ShaLinSkill_CheTui()
    {
    }

    public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
    {
      status.SetSkillUiType(skillID, 2);
      KSkPointUpShoot act_1 = new KSkPointUpShoot();
      status.AddAction(skillID, idx, act_1);

      // The list holds one entry, 127, and goes to KDirShoot.Make as its last argument.
      List<int> mSkillID_List = new List<int>();
      mSkillID_List.Add(127);

      SkillTriggerList mTriggerList = act_1.mTriggerList;
      
      KDirShoot com_2 = KDirShoot.Make(
        1001, 
        false, 
        true,
        true, 
        true,
        mSkillID_List);
      com_2.mHandler = delegate(KBaseSkillAction act, CmdSkillCtrl cmd)
      {
        act.mSkillInfo.ResetState();
        
      };
      act_1.mComHandler = com_2;
      
      act_1.Active = true;
    }
  }
}
