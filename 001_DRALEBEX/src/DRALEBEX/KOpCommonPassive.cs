
/*
 * Entry action that fires event 1 when started and finishes on its first update. Every parameter
 * id gives an empty param.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 通用被动原子入口
    /// </summary>
    public class KOpCommonPassive : KBaseAction
    {
        #region Field
        public CommonPassiveActionInfo Model;
        #endregion

        #region Constructor
        public KOpCommonPassive()
        {
            Model = new CommonPassiveActionInfo();
            SetEditorInfo(Model);
        }
        #endregion

        #region Static Function
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonPassive>(E_KActionType.KOpCommonPassive, "通用被动原子入口");
        }
        #endregion

        #region Base Function
        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as CommonPassiveActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // Event 1 is the only output and fires inside Start.
            this.EventTiming(1);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            return new CommonActionParam();
        }

        protected override void Reset()
        {
            base.Reset();
        }

        protected override KActionResult UpdateSelf()
        {
            // Always finishes, so the action lasts a single update.
            return KActionResult.FINISHED;
        }
        #endregion
    }
}
