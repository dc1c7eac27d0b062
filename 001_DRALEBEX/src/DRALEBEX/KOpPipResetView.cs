/*
 * Undoes a view change on the target entity. Start resets the target's display view and removes
 * the HP ratio element whose id is read through ParamHpRatioID, which is the form in which
 * KOpPipChangeView returns its id under ID2. All the work happens in Start, and UpdateSelf
 * finishes at once.
 */
namespace DRALEBEX
{
    public class KOpPipResetView : KBaseAction
    {
        public PipResetViewActionInfo Model;
        private KernalEntity mTarget;

        public KOpPipResetView()
        {
            Model = new PipResetViewActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpPipResetView>(E_KActionType.KOpPipResetView, "KOpPipResetView阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as PipResetViewActionInfo;
        }

		protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (StringExt.Filled(Model.ParamTarget))
            {
                this.SetParamValue<KernalEntity>(parent, Model.ParamTarget, out mTarget);
                if (mTarget!= null)
                {
                    KDisplayComponent display = mTarget.KDisplay;
                    display.ResetView();

                    int hpID = 0;
                    SetParamValue_Int(parent, Model.ParamHpRatioID, out hpID);
                    mTarget.Model.HP.RemoveHpRatioElement(hpID);
                }
            }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            return new CommonActionParam();
        }

        protected override void Reset()
        {
            base.Reset();
            mTarget = null;
        }

        /// <summary>
        /// Returns FINISHED on the first update, so this action never spans more than one step.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }
    }
}
