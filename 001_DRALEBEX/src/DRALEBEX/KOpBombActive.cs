/*
 * Starts a configured skill at once: it looks up the skill by ActiveSkillId in the parent's
 * skills, creates its first action, adds it to that skill's entry list and starts it with no
 * parent.
 */
namespace DRALEBEX {
  //炸弹爆炸(炸弹王 卡牌粘性)
  public class KOpBombActive : KInstantAction {

    public BombActiveInfo Model;

    public KOpBombActive() {
      Model = new BombActiveInfo();
      SetEditorInfo( Model );
    }

    public static void SetUp(KActionReflector R) {
      R.Regist<KOpBombActive>( E_NodeType.KOpBombActive, "炸弹爆炸(炸弹王卡牌粘性炸弹)" );
    }

    protected override void OnEditorInfoChange() {
      Model = this.EditorInfo as BombActiveInfo;
    }

    protected override void Start(KBaseAction parent) {
      base.Start( parent );

      var skillInfo = SkillInfo.mParent.GetSkillInfoBySkillID( Model.ActiveSkillId );
      // An unknown skill ID is ignored silently.
      if (skillInfo != null) {
        var action = skillInfo.CreateFirst();
        skillInfo.Entry.AddToList( action );
        action.InvokeStart( null );
      }
    }

    /// <summary>
    /// No parameters are exposed; every id gets an empty parameter.
    /// </summary>
    protected override CommonActionParam GetInstantActionParam(int id) {
      CommonActionParam obj;
      obj = new CommonActionParam();
      return obj;
    }

  }
}
