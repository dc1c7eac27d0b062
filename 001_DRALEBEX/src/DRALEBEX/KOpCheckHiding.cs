/*
 * Fires FINISH_KERNAL_EVENT when an entity has any hide entries and ACTION_KERNAL_EVENT otherwise.
 * The entity comes from the parent's TargetEntity param, or from its attach parent when
 * IsGetAttachParent is set. A non-passive check runs once in Start; with IsPassive it also runs on
 * every update, firing one of the two events each frame.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 检测隐身
    /// </summary>
    public class KOpCheckHiding : KBaseAction
    {
        public CheckHidingActionInfo Model;

        private KernalEntity mDescTarget;

        public KOpCheckHiding()
        {
            Model = new CheckHidingActionInfo();
            SetEditorInfo(Model as EditorInfoNew);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCheckHiding>(E_KActionType.KOpCheckHiding, "检测隐身");
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            SetParamValue(parent, Model.TargetEntity, out mDescTarget);
            CheckHiding();
        }

        /// <summary>
        /// Id 1 is the entity read in Start and id 2 its position; other ids return an empty param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result.O = mDescTarget;
                    break;
                case 2:
                    result = mDescTarget.Transform.position;
                    break;
            }
            return result;
        }


        //检测是否隐身
        private bool CheckHiding(KernalEntityModel mEntityModel)
        {
            bool isHiding = false;
            // Hidden means HideInfo exists and its hide list is non-empty; a null model counts as
            // not hidden.
            if (mEntityModel != null && mEntityModel.HideInfo != null && mEntityModel.HideInfo.GetHideList().Count > 0)
            {
                isHiding = true;
            }
            return isHiding;
        }

        protected override void Reset()
        {
            base.Reset();
            mDescTarget = null;
        }

        protected override KActionResult UpdateSelf()
        {
            // Non-passive mode has already checked in Start, so it ends here.
            if (!Model.IsPassive)
                return KActionResult.FINISHED;

            CheckHiding();
            return KActionResult.CONTINUE;
        }

        private void CheckHiding()
        {
            bool result = false;
            // With TargetEntity unset, the result stays false and the not-hidden event fires.
            if (Model.TargetEntity.Filled())
            {
                KernalEntity entity = mDescTarget;
                // The attach parent is used only when one exists; otherwise the entity itself is
                // checked.
                if (Model.IsGetAttachParent && mDescTarget != null && mDescTarget.AttachParent != null)
                {
                    entity = mDescTarget.AttachParent;
                }

                if (entity != null)
                {
                    result = CheckHiding(entity.Model);
                }
            }

            if (result)
            {
                EventTiming((int)E_TimingFrame.FINISH_KERNAL_EVENT, null);
            }
            else
            {
                EventTiming((int)E_TimingFrame.ACTION_KERNAL_EVENT, null);
            }
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CheckHidingActionInfo;
        }
    }
}
