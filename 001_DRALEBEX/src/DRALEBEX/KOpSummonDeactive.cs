/*
 * Makes a bomb-type summon remove itself: on update, if the skill's entity is a BOMB it fires
 * Status1 with the root action and asks its parent's summon info to remove it; other entity types
 * just finish.
 */
namespace DRALEBEX
{
    public class KOpSummonDeactive : KInstantAction
    {
        public SummonDeactiveActionInfo Model;

        public KOpSummonDeactive()
        {
            Model = new SummonDeactiveActionInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpSummonDeactive>(E_ActionType.A_SUMMON_DEACTIVE,"召唤物反激活自身");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as SummonDeactiveActionInfo;
        }
        
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
        }
        
        protected override KActionResult UpdateSelf()
        {
            KernalEntity self = SkillInfo.Entity;
            if (self.EntityType == (int)E_KernalEntityType.BOMB)
            {
                EventTiming((int)KE_EventTiming.EET_Status1,KActionRoot.Current);
                // The result of RemoveSummon is not used; the action finishes either way.
                if (!self.ParentEntity.Lock().Model.SummonInfo.RemoveSummon(self,false,false))
                {

                }
            }
            return KActionResult.FINISHED;
        }
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return new CommonActionParam();
        }
    }

}
