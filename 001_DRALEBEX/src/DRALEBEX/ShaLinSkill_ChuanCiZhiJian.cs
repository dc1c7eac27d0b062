/*
 * Registers a point-up-shoot action with UI type 1 and gives it a KDirShootNew built from 1 and
 * three false flags. No mHandler delegate is assigned, so nothing resets the skill state
 * afterward.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
  public class ShaLinSkill_ChuanCiZhiJian
  {
    public ShaLinSkill_ChuanCiZhiJian()
    {
    }

    public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
    {
      //设置技能使用方式
      status.SetSkillUiType(skillID, 1);

      List<int> mSkillID_List = new List<int>();
      mSkillID_List.Add(130);
      
      KSkPointUpShoot act_1 = new KSkPointUpShoot();
      status.AddAction(skillID, idx, act_1);
      // The action is activated here before its shooter is attached.
      act_1.Active = true;
      
      KDirShootNew com_2 = KDirShootNew.Make(1, false, false, false);
      act_1.mComHandler = com_2;
    }
  }
}
