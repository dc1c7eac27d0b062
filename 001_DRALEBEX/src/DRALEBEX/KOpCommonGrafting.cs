
/*
 * Runs once on start: it looks up another action config by GraftingActionID in the skill sequence
 * and, if one exists, starts it through the previous node with no extra argument. Its parameter
 * lookup always returns an empty param.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 嫁接原子 - 用来将一个被动的行为添加到本技能中
    /// </summary>
    public class KOpCommonGrafting : KInstantAction
    {
        #region Field
        public CommonGraftingActionInfo Model;
        #endregion

        #region Constructor
        public KOpCommonGrafting()
        {
            Model = new CommonGraftingActionInfo();
            SetEditorInfo(Model);
        }
        #endregion

        #region Static Function
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonGrafting>(E_KActionType.KOpCommonGrafting, "嫁接原子");
        }
        #endregion

        #region Base Function
        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as CommonGraftingActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            EditorInfoNew NewEditorInfoModel = null;
            // The id is cast to int for the lookup; if no config is found, nothing is started.
            NewEditorInfoModel = this.SkillInfo.SkillSequence.Model.FindNewInfoByID((int)Model.GraftingActionID);
            if (NewEditorInfoModel != null)
            {
                // The grafted action is started through parent rather than through this action.
                parent.StartBaseAction(NewEditorInfoModel, null);
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return new CommonActionParam();
        }
        #endregion
    }
}
