/*
 * Resolves a bombing target for a skill by mapping the configured target type to a fixed entity
 * ID, choosing mirrored IDs by the caster's team. Start does the lookup once and fires timing 1
 * when a living bastion is found or timing 2 when not. UpdateSelf finishes at once, and parent
 * actions then read the result through GetParentActionParam. Reset clears the cached target and
 * positions so the node can run again.
 */
namespace DRALEBEX
{

  //格斗-玩家-爆弹射手-BombKing：火炮支援-寻找轰炸目标！
  public class KOpBastionBomb : KBaseAction
  {
    private KernalEntity TargetEntity;
    public BastionBombInfo Model;
    private KernalEntity SkillEntity;
    private KernalEntity mEnterDesc;
    /// <summary>
    /// Position of the casting entity, captured in Start; the zero vector marks it as not yet set.
    /// </summary>
    private Vec3 CheckPos = Vec3.zero;
    private Vec3 targetPos = Vec3.zero;

    public KOpBastionBomb()
    {
      Model = new BastionBombInfo();
      SetEditorInfo(Model);
    }

    public static void SetUp(KActionReflector R)
    {
      R.Regist<KOpBastionBomb>(E_NodeType.KOpBastionBomb, "塔轰炸寻找目标");
    }

    protected override void OnEditorInfoChange()
    {
      base.OnEditorInfoChange();
      Model = this.EditorInfo as BastionBombInfo;
    }

    protected override void Start(KBaseAction prevNode)
    {
      base.Start(prevNode);
      SkillEntity = SkillInfo.Entity;
      // Without a caster or its model there is nothing to look up, so neither timing fires.
      if (SkillEntity == null || SkillEntity.Model == null) { return; }
      CheckPos = SkillEntity.Transform.position;
      var isSelf = SkillEntity.Model.TeamID == 0;
      int bastionId = 0;
      // SELF does no lookup and fires no timing, so the target and its position stay at their
      // reset values.
      if (Model.LockTargetType == E_BastionBombEntity.SELF)
      {
        return;
      }
      // Team 0 maps A types to IDs 24-26 and B types to 27-29; other teams get the swapped
      // mapping, so each side's "A" names the same relative bastion. For example, MAIN_A gives 24
      // for team 0 and 27 for any other team.
      if (isSelf)
      {
        switch (Model.LockTargetType)
        {
          case E_BastionBombEntity.BASTION_ID_MAIN_A:
            bastionId = 24;
            break;
          case E_BastionBombEntity.BASTION_ID_DEPUTY_A1:
            bastionId = 25;
            break;
          case E_BastionBombEntity.BASTION_ID_DEPUTY_A2:
            bastionId = 26;
            break;
          case E_BastionBombEntity.BASTION_ID_MAIN_B:
            bastionId = 27;
            break;
          case E_BastionBombEntity.BASTION_ID_DEPUTY_B1:
            bastionId = 28;
            break;
          case E_BastionBombEntity.BASTION_ID_DEPUTY_B2:
            bastionId = 29;
            break;
          default:
            bastionId = 0;
            break;
        }
      }
      else
      {
        switch (Model.LockTargetType)
        {
          case E_BastionBombEntity.BASTION_ID_MAIN_A:
            bastionId = 27;
            break;
          case E_BastionBombEntity.BASTION_ID_DEPUTY_A1:
            bastionId = 28;
            break;
          case E_BastionBombEntity.BASTION_ID_DEPUTY_A2:
            bastionId = 29;
            break;
          case E_BastionBombEntity.BASTION_ID_MAIN_B:
            bastionId = 24;
            break;
          case E_BastionBombEntity.BASTION_ID_DEPUTY_B1:
            bastionId = 25;
            break;
          case E_BastionBombEntity.BASTION_ID_DEPUTY_B2:
            bastionId = 26;
            break;
          default:
            bastionId = 0;
            break;
        }
      }
      var enemyTarget = KernalCache.Instance.EntitiesManager.FindEntityByID(bastionId);
      // The target must exist, have a model, be alive and be of bastion type; anything else,
      // including ID 0 from the default case, takes the timing-2 path.
      if (enemyTarget != null && enemyTarget.Model != null && enemyTarget.Model.HP.IsDead == false
            && enemyTarget.EntityType == (int)E_KernalEntityType.BASTION)
      {
        mEnterDesc = enemyTarget;//寻找轰炸目标
        targetPos = mEnterDesc.Transform.position;
        EventTiming(1);
      }
      else
      {
        EventTiming(2);
      }
    }
    protected override void Reset()
    {
      base.Reset();
      mEnterDesc = null;
      targetPos = Vec3.zero;
      CheckPos = Vec3.zero;
      SkillEntity = null;
    }
    protected override KActionResult UpdateSelf()
    {
      return KActionResult.FINISHED;
    }
    /// <summary>
    /// Id 1 returns the found entity, id 2 its position, and id 3 a rotation from the target toward
    /// the caster; any other id returns an empty parameter.
    /// </summary>
    public override CommonActionParam GetParentActionParam(int id)
    {
      var R = new CommonActionParam();
      switch (id)
      {
        case 1: R.O = mEnterDesc; break;
        case 2: R = targetPos; break;
        case 3:
          // If CheckPos was never set, the caster's current position is used instead. For example,
          // with P at (10,0,0) and the target at the origin, DIR is (1,0,0), which gives Rot(1,
          // 0).
          var P = CheckPos == Vec3.zero ? SkillEntity.Transform.position : CheckPos;
          var DIR = (P - targetPos).normalized;
          R = new Rot(DIR.x, DIR.z);
          break;
      }
      return R;
    }
  }
}
