/*
 * Fires event timing 1 once per Model.ChildCount within a single Start, so a ChildCount of 3 fires
 * it three times and zero or a negative count fires none. It returns no parameters to children.
 */
namespace DRALEBEX
{
    public class KOpPluralInstant : KInstantAction
    {
        public PluralInstantActionInfo Model;

        public KOpPluralInstant()
        {
            Model = new PluralInstantActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpPluralInstant>(E_KActionType.KOpPluralInstant, "复数原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as PluralInstantActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            for (int i = 0; i < Model.ChildCount; i++)
                EventTiming(1);
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return new CommonActionParam();
        }
    }
}
