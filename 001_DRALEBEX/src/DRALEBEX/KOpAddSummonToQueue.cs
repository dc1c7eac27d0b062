/*
 * Keeps an ordered list of summoned entities in the caster's shared status. The summon named by a
 * parameter is added to the end, or moved there if already listed. The action then raises event 1
 * and finishes on its next update.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Concrete list type stored under the SummonList key and read back with an as cast.
    /// </summary>
    public class SummonList : List<KernalEntity>
    {

    }

    public class KOpAddSummonToQueue : KBaseAction
    {
        public AddSummonToQueueActionInfo Model;
        public KOpAddSummonToQueue()
        {
            Model = new AddSummonToQueueActionInfo(); SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpAddSummonToQueue>(E_KActionType.KOpAddSummonToQueue, "将分身数据添加到队列中");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as AddSummonToQueueActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            List<KernalEntity> sList = null;

            KSharedStatus vo = this.SkillInfo.mParent.GetVO() as KSharedStatus;

            object stored = vo["SummonList"];
            // The list is created and stored on first use, so later runs share it.
            if (stored==null)
            {
                sList = new SummonList();
                vo["SummonList"] = sList;
            }
            else
            {
                sList = stored as SummonList;
            }        
            KernalEntity summon = null;
            if (Model.ParamSummon.Filled())
            {
                this.SetParamValue<KernalEntity>(parent, Model.ParamSummon, out summon);
                if (summon != null)
                {
                    // Removing every copy first keeps the entity listed once, at the end: [A, B,
                    // C] plus A gives [B, C, A].
                    while (sList.Contains(summon))
                    {
                        sList.Remove(summon);
                    }
                    sList.Add(summon);
                }
            }

            // Raised whether or not a summon was added.
            EventTiming(1);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            return default(CommonActionParam);
        }

        protected override void Reset()
        {
            base.Reset();
        }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }

        protected override void OnForeceStop()
        {
            base.OnForeceStop();
        }
    }
}
