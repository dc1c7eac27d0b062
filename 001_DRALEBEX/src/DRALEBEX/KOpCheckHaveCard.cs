/*
 * Checks once whether an entity owns the card CardID and branches by timing event:
 * FINISH_KERNAL_EVENT if it does, ACTION_KERNAL_EVENT if it does not. The target, an extra entity
 * and a position are read from the parent only when their fields are filled, and all three are
 * passed on to child actions by id. No event fires when CardID is zero, the target is missing, or
 * no model can be found.
 */
using UnityEngine;


namespace DRALEBEX
{
    public class KOpCheckHaveCard : KInstantAction
    {
        public CheckHaveCardActionInfo Model;

        private KernalEntity mTarget;
        private KernalEntity mOtherDesc;
        private Vec3 mPosParam;

        public KOpCheckHaveCard()
        {
            Model = new CheckHaveCardActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCheckHaveCard>(E_KActionType.KOpCheckHaveCard, "检测卡牌存在");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CheckHaveCardActionInfo;
        }

        protected override void Reset()
        {
            base.Reset();
            mTarget = null;
            mOtherDesc = null; ;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            // A zero CardID leaves all params unread and fires no event.
            if (Model.CardID == 0)
            {
                return;
            }

            if (Model.Target.Filled())
            {
                SetParamValue(parent, Model.Target, out mTarget);
            }

            if (Model.OtherDesc.Filled())
            {
                SetParamValue(parent, Model.OtherDesc, out mOtherDesc);
            }

            if (Model.PosParam.Filled())
            {
                SetParamValue_Vec3(parent, Model.PosParam, out mPosParam);
            }


            if (mTarget != null)
            {
                KernalEntityModel model = null;
                
                if (mTarget.EntityType == (int)E_KernalEntityType.SKILL)//如果是攻击检测体，则视为发起攻击的entity上检测
                {
                    // Lock can return null; then the model stays null and neither event fires.
                    KernalEntity targetEntity = mTarget.ParentEntity.Lock();
                    if (targetEntity != null)
                    {
                        model = targetEntity.Model;
                    }
                }
                else
                    model = mTarget.Model;


                if (model != null)
                {
                    // A skill entity is checked through its parent's cards, so a skill entity's
                    // own model is never searched.
                    bool result = model.CardInfo.CheckHasCardByCardID(Model.CardID);

                    if (result)
                    {
                        EventTiming((int)E_TimingFrame.FINISH_KERNAL_EVENT, null);
                    }
                    else
                    {
                        EventTiming((int)E_TimingFrame.ACTION_KERNAL_EVENT, null);
                    }
                }
            }
        }

        /// <summary>
        /// Id 1 is the target, id 2 the other entity and id 3 the position; other ids return an
        /// empty param.
        /// </summary>
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();

            switch (id)
            {

                case 1:
                    result.O = mTarget;//这种情况需要赋值
                    break;
                case 2:
                    result.O = mOtherDesc;//这种情况需要赋值
                    break;
                case 3:
                    result = mPosParam;//这种情况需要赋值
                    break;
                default://默认情况统一父类处理
                    break;
            }

            return result;
        }
    }
}
