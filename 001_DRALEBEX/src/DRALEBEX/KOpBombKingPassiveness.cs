/*
 * Keeps a buff on the skill's entity while its owner is alive and every summon carries either the
 * buff or the sign buff. UpdateSelf re-checks this each tick and returns CONTINUE, so the action
 * never finishes by itself. The HasBuff property turns a change in that condition into exactly one
 * AddBuff or RemoveBuff call.
 */
namespace DRALEBEX
{
  //爆炸王被动 棋子全部携带爆炸王正面或反面卡牌且玩家存活时添加Buff
  public class KOpBombKingPassiveness : KBaseAction
  {
    public BombKingPassivenessActionInfo Model;
    /// <summary>
    /// Mirrors whether this action has applied BuffID, so repeated sets of the same value cause no
    /// extra buff calls.
    /// </summary>
    private bool mHasBuff;
    public KOpBombKingPassiveness()
    {
      Model = new BombKingPassivenessActionInfo();
      SetEditorInfo(Model);
      mHasBuff = false;
    }

    public static void SetUp(KActionReflector R)
    {
      R.Regist<KOpBombKingPassiveness>(E_NodeType.KOpBombKingPassiveness,"OpBombKingPassiveness阶段");
    }

    protected override void OnEditorInfoChange()
    {
      Model = this.EditorInfo as BombKingPassivenessActionInfo;
    }

    protected override void Start(KBaseAction parent)
    {
      base.Start(parent);
      // The buff is added on start, before the first check runs; UpdateSelf then removes it if the
      // conditions fail.
      HasBuff = true;
    }

    public override CommonActionParam GetParentActionParam(int id)
    {
      return default(CommonActionParam);
    }
    bool HasBuff
    {
      get => mHasBuff;
      set
      {
        // Acting only on a change keeps the buff from being stacked or removed twice.
        if (mHasBuff != value)
        {
          mHasBuff = value;
          if (mHasBuff)
          {
            AddBuff(Model.BuffID, SkillInfo.Entity);
          }
          else
          {
            RemoveBuff( SkillInfo.Entity, Model.BuffID );
          }
        }
      }
    }

    protected override void Reset()
    {
      base.Reset();
      // Reset removes any buff this action added.
      HasBuff = false;
    }

    protected override KActionResult UpdateSelf()
    {
      var selfPlayer = SkillInfo.Parent.Entity.Model;
      if (selfPlayer.HP.IsDead)
      {
        HasBuff = false;
        return KActionResult.CONTINUE;
      }

      var result = true;
      var summonList = selfPlayer.SummonInfo.GetSummonList();
      // An empty summon list leaves result true, so the buff stays. Null summons or summons with
      // null buff lists are skipped rather than failing the check.
      for (int i = 0, listCount = summonList.Count; i < listCount; ++i)
      {
        var summon = summonList[i];
        if (summon != null && summon.Model != null)
        {
          if (summon.Model.AllBuffs != null &&
            !summon.Model.AllBuffs.HasBuff(Model.BuffID) &&
            !summon.Model.AllBuffs.HasBuff(Model.SignBuffID))
          {
            result = false;
            break;
          }
        }
      }
      HasBuff = result;
      return KActionResult.CONTINUE;
    }

  }
}
