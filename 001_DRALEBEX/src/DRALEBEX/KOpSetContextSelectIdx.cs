/*
 * Copies the configured SelectTypeIndex into the skill context once on start, and does nothing
 * when no skill info is attached.
 */
namespace DRALEBEX
{
    public class KOpSetContextSelectIdx : KInstantAction
    {
        public SetContextSelectIdxActionInfo Model;

        public KOpSetContextSelectIdx()
        {
            Model = new SetContextSelectIdxActionInfo();
            this.SetEditorInfo(Model);
        }

        public static new void SetUp(KActionReflector R)
        { R.Regist<KOpSetContextSelectIdx>(E_KActionType.KOpSetContextSelectIdx, "设置技能上下文中SelectTypeIdx"); }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as SetContextSelectIdxActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            if (null != SkillInfo)
            {
                // Later readers of SelectTypeIdx in the same skill context see this value until
                // something else overwrites it.
                SkillInfo.SelectTypeIdx = Model.SelectTypeIndex;
            }
        }

        /// <summary>
        /// Exposes no parameters: every id gets an empty value.
        /// </summary>
        protected override CommonActionParam GetInstantActionParam(int id)
        { return new CommonActionParam(); }
    }
}
