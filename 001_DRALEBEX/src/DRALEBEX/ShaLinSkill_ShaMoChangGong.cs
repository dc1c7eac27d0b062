/*
 * Registers a point-up-shoot action with UI type 2, attaches a KDirShoot made with code 1001, four
 * flags and skill IDs 130 and 127, and activates it. The setup matches
 * ShaLinSkill_ChuanCiZhiJian_2.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
  public class ShaLinSkill_ShaMoChangGong
  {
    public ShaLinSkill_ShaMoChangGong()
    {
    }

    public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
    {
      status.SetSkillUiType(skillID, 2);
      KSkPointUpShoot act_1 = new KSkPointUpShoot();
      status.AddAction(skillID, idx, act_1);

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
      // The handler resets the skill state of whichever action it receives.
      com_2.mHandler = delegate(KBaseSkillAction act, CmdSkillCtrl cmd)
      {
        act.mSkillInfo.ResetState();
      };
      act_1.mComHandler = com_2;
      
      act_1.Active = true;
    }
  }
}
