
/*
 * Shortens the remaining cooldown of one skill by advancing its elapsed frame count. The owner is
 * the skill's parent model, or the summoner's model when GetHost is set and the parent is a
 * summon. Nothing happens when SkillID is zero, when the skill isn't found or when its cooldown
 * has no time left. All of the work happens in Start, and UpdateSelf finishes on the first update.
 */
namespace DRALEBEX
{
    public class KOpReduceCD : KInstantAction
    {
        public ReduceCDActionInfo Model;
        KernalEntityModel mCasterModel;
        LFixed mReduceTime = LFixed.zero;

        public KOpReduceCD()
        {
            Model = new ReduceCDActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpReduceCD>(E_KActionType.KOpReduceCD, "减少技能CD原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ReduceCDActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            mCasterModel = SkillInfo.Parent;
            if (Model.GetHost)
            {
                if (SkillInfo.Parent.Entity.EntityType == E_KernalEntityType.SUMMON)
                {
                    mCasterModel = SkillInfo.Parent.Entity.GetParentEntity().Model;
                }
            }
            mReduceTime = Model.ReduceTime;

            if (mCasterModel == null)
            {
                return;
            }
            if (Model.SkillID == 0)
            {
                return;
            }
            KSkillInfo kBaseSkillInfo = mCasterModel.SkillStatusInfo.GetSkillInfoBySkillID(Model.SkillID);
            if (kBaseSkillInfo != null)
            {
                KSkillCDLogic cd = kBaseSkillInfo.CD;
                if (cd.LeftTime > LFixed.zero)
                {
                    // With a card effect configured, the first id in CardEffectIDL replaces the
                    // reduction with a card value computed from ReduceTime for the skill's entity.
                    if (Model.CardEffect.Filled() && Model.CardEffectIDL != null)
                    {
                        if (Model.CardEffectIDL.Count > 0)
                        {
                            int effectID = Model.CardEffectIDL[0];
                            mReduceTime = KCache.CardUtil.GetCardValue(effectID, kBaseSkillInfo.Entity, Model.ReduceTime);
                        }
                    }
                    // Seconds become frames by dividing by the tick and truncating: with a 0.1
                    // tick, a reduction of 1.5 adds 15 frames while 0.25 adds only 2.
                    LFixed tFrame = mReduceTime / GameConfig.FTime;
                    cd.mElapsedFrame += (int)tFrame;
                }
            }
        }


        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam cp = new CommonActionParam();
            return cp;
        }

        protected override void Reset()
        {
            base.Reset();
            mCasterModel = null;
            mReduceTime = LFixed.zero;
        }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }
    }
}
