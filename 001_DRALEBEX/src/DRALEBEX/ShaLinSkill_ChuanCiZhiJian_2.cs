/*
 * Registers a point-up-shoot action with UI type 2 and attaches a KDirShoot made with code 1001,
 * four flags and two skill IDs, 130 then 127. Its handler resets the action's skill state, and the
 * action is activated last.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
  public class ShaLinSkill_ChuanCiZhiJian_2
  {
    public ShaLinSkill_ChuanCiZhiJian_2()
    {
    }

    public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
    {
      status.SetSkillUiType(skillID, 2);
      KSkPointUpShoot act_1 = new KSkPointUpShoot();
      status.AddAction(skillID, idx, act_1);

      // Both IDs go to Make in insertion order.
      List<int> mSkillID_List = new List<int>();
      mSkillID_List.Add(130);
      mSkillID_List.Add(127);
      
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
