/*
 * Branches on whether the skill owner holds a card with the given effect ID, firing event 1 if it
 * does and event 2 if it does not.
 */
namespace DRALEBEX
{
    public class KOpCardEffectState : KInstantAction
    {
        public CardEffectStateActionInfo Model;

        public KOpCardEffectState()
        {
            Model = new CardEffectStateActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCardEffectState>(ActionType.O_CARD_EFFECT_STATE, "判断卡牌效果的状态");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CardEffectStateActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            KernalEntityModel skillOwnerModel=null;
            // For a static barrier, the owner is the model of the barrier's parent entity, taken
            // through ParentEntity.Lock(). For any other entity it is SkillInfo.Parent.
            if(SkillInfo.Entity.EntityType==E_KernalEntityType.STATIC_BARRIER)
            {
                skillOwnerModel = SkillInfo.Entity.ParentEntity.Lock().Model;
            }
            else
            {
                skillOwnerModel = SkillInfo.Parent;
            }
            if (skillOwnerModel.CardInfo.CheckHasCardByEffectID(Model.CardEffectID))
            {
                EventTiming(1);
            }
            else
            {
                EventTiming(2);
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            // Exposes no values; every id returns an empty parameter.
            CommonActionParam result = new CommonActionParam();
            return result;
        }
    }
}
