/*
 * Registers a point-up-shoot action with UI type 2 under the given skill ID and slot. It then
 * attaches a KDirShoot built with code 1001, flags false, true, true, true and skill ID 127, so
 * its setup matches ShaLinSkill_CheTui, and finally activates it.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
  public class ShaLinSkill_ReShaFengBao
  {
    public ShaLinSkill_ReShaFengBao()
    {
    }

    public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
    {
      status.SetSkillUiType(skillID, 2);
      KSkPointUpShoot act_1 = new KSkPointUpShoot();
      status.AddAction(skillID, idx, act_1);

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
      // Only the passed action's skill state is reset.
      com_2.mHandler = delegate(KBaseSkillAction act, CmdSkillCtrl cmd)
      {
        act.mSkillInfo.ResetState();
        
      };
      act_1.mComHandler = com_2;
      
      act_1.Active = true;
    }
  }
}
