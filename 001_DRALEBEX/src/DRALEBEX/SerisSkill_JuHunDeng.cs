
/*
 * Registers a point-up-shoot action with UI type 2 and gives it a KDirShoot made with code 1001
 * and four flags but no skill ID list. The action is activated only after the shooter and its
 * reset handler are attached.
 */
namespace DRALEBEX
{
  public class SerisSkill_JuHunDeng
  {
    public SerisSkill_JuHunDeng()
    {
    }

    public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
    {
      status.SetSkillUiType(skillID, 2);
      KSkPointUpShoot act_1 = new KSkPointUpShoot();
      status.AddAction(skillID, idx, act_1);
      
      SkillTriggerList mTriggerList = act_1.mTriggerList;
      
      KDirShoot com_2 = KDirShoot.Make(
        1001, 
        false, 
        true,
        true, 
        true);
      // When invoked, the handler only resets the passed action's skill state.
      com_2.mHandler = delegate(KBaseSkillAction act, CmdSkillCtrl cmd)
      {
        act.mSkillInfo.ResetState();
        
      };
      act_1.mComHandler = com_2;
      
      act_1.Active = true;
    }
  }
}
