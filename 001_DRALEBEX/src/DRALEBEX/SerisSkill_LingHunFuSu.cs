
/*
 * Builds a skill from UI type 1, a point-up-shoot action and a KDirShoot with code 1001. The third
 * flag passed here is false where the other KDirShoot setups pass true, and no skill ID list is
 * given.
 */
namespace DRALEBEX
{
  public class SerisSkill_LingHunFuSu
  {
    public SerisSkill_LingHunFuSu()
    {
    }

    public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
    {
      status.SetSkillUiType(skillID, 1);
      KSkPointUpShoot act_1 = new KSkPointUpShoot();
      status.AddAction(skillID, idx, act_1);
      
      SkillTriggerList mTriggerList = act_1.mTriggerList;
      
      KDirShoot com_2 = KDirShoot.Make(
        1001, 
        false, 
        false,
        true, 
        true);
      // The handler clears the skill state held by the action it receives.
      com_2.mHandler = delegate(KBaseSkillAction act, CmdSkillCtrl cmd)
      {
        act.mSkillInfo.ResetState();
      };
      act_1.mComHandler = com_2;
      
      act_1.Active = true;
    }
  }
}
