/*
 * Reads an entity from the parent action and the summon list stored under "SummonList" in the
 * caster's shared status, then fires timing 1 and finishes on its first update.
 * GetParentActionParam hands out an empty parameter for every id.
 */
namespace DRALEBEX
{
    public class KOpRemoveFirstSummonFromQueue : KBaseAction
    {
        public RemoveFirstSummonFromQueueActionInfo Model;
        public KOpRemoveFirstSummonFromQueue()
        {
            Model = new RemoveFirstSummonFromQueueActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpRemoveFirstSummonFromQueue>(E_KActionType.KOpRemoveFirstSummonFromQueue, "移除召唤物信息");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as RemoveFirstSummonFromQueueActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (Model.ParamRemoveEntity.Filled())
            {
                KernalEntity entity = null;
                this.SetParamValue(parent, Model.ParamRemoveEntity, out entity);
                KSharedStatus vo = SkillInfo.mParent.GetVO();
                // The as cast yields null when the stored entry is of another type, and the
                // following check guards against that.
                SummonList mSummonList = vo["SummonList"] as SummonList;
                if (entity != null && mSummonList != null && 0 < mSummonList.Count)
                {
                }
            }
            // Fired whether or not ParamRemoveEntity is filled or an entity was found.
            this.EventTiming(1);
        }
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam CommonActionParam = new CommonActionParam();
            return CommonActionParam;
        }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }

        protected override void Reset()
        {
            base.Reset();
        }
    }
}
