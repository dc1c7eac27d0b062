/*
 * Reads an integer from the preceding action and, within Start, fires Result_Yes when it is at
 * least CompareIntValue and Result_No otherwise.
 */
namespace DRALEBEX
{
    public class KOpCompareNumber : KInstantAction
    {
        public CompareNumberActionInfo Model;

        public KOpCompareNumber()
        {
            Model = new CompareNumberActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCompareNumber>(E_KActionType.KOpCompareNumber, "比较前置原子传过来的数是否大于某值");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CompareNumberActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            int value;
            SetParamValue_Int(parent, Model.IntValue, out value);
            // Equal counts as yes: a value of 5 against 5 fires Result_Yes.
            if (value >= Model.CompareIntValue)
            {
                EventTiming((int) KBaseAction.TriggerEvent.Result_Yes, null);
            }
            else
            {
                EventTiming((int) KBaseAction.TriggerEvent.Result_No, null);
            }
        }

        /// <summary>
        /// No values are offered to following actions; every id gets an empty parameter.
        /// </summary>
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return new CommonActionParam();
        }
    }
}
