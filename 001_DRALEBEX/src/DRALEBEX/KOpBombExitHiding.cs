/*
 * Forces a target entity out of hiding at once. The target is resolved from the parent action
 * through the LockTarget parameter name. ExitHiding is called only when the target has hide info
 * whose hide list is non-empty.
 */
namespace DRALEBEX {

  //炸弹脱隐(炸弹王 卡牌粘性)
  public class KOpBombExitHiding : KInstantAction {

    public BombExitHidingInfo Model;

    public KOpBombExitHiding() {
      Model = new BombExitHidingInfo();
      SetEditorInfo( Model );
    }

    public static void SetUp(KActionReflector R) {
      R.Regist<KOpBombExitHiding>( E_NodeType.KOpBombExitHiding, "炸弹脱隐(炸弹王粘性卡牌)" );
    }
    protected override void OnEditorInfoChange() {
      Model = this.EditorInfo as BombExitHidingInfo;
    }

    protected override void Start(KBaseAction parent) {
      base.Start( parent );

      KernalEntity target = null;
      // An empty LockTarget leaves the target null, so the action does nothing.
      if (StringExt.Filled( Model.LockTarget )) {
        SetParamValue( parent, Model.LockTarget, out target );//查找目标
      }

      if(target != null && target.Model != null && target.Model.HideInfo != null && target.Model.HideInfo.GetHideList().Count != 0)
      {
        target.Model.HideInfo.ExitHiding();//退出隐藏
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
